/*
 * Drives the player tank. Update moves it from keyboard axes or the joystick vector set by the
 * joystick events, glides to a stop with friction and turns the body toward the motion. A touch
 * outside the reserved area calls Shoot, which aims the head at the ground point under the touch.
 * Start builds the loadout from the session's attribute scores and the saved weapon, armor and
 * item ids, first resetting cooldown and speed to the values Awake saved, so it can run again.
 */
using System;
using System.Linq;
using UnityEngine;

public class TankController : UnitController
{
	public bool invisEnabled = false;
	
	public float speed =3.5f;
	public Vector2 joystickAxis = Vector2.zero;
	
	public HpGui hpGui;
	private float currentSpeed = 0f;
	private float baseCoolDown;
	private float baseSpeed;
	
	public bool showCase;
	public WeaponController weapon;
	
	public AudioSource audioFire;
	public AudioSource audioReload;
	
	public Transform headHolder;
	public Transform bodyHolder;
	public Transform armorHolder;
	public Transform itemHolder;
	public TweenPosition tweenPosition;
	
	private float friction = 0.88f;
	private float lastHorMov;
	private float lastVerMov;
	private bool isTouched = false;
	
	void Awake(){
		// The prefab's values, which each Start below builds on.
		baseCoolDown = coolDown;
		baseSpeed = speed;
	}
	
	void OnEnable(){

		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
		EasyButton.On_ButtonUp += On_ButtonUp;
		EasyTouch.On_TouchStart+=On_TouchStart;
	}
	
	void OnDisable(){

		EasyJoystick.On_JoystickMove-=On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd-=On_JoystickMoveEnd;
		EasyButton.On_ButtonUp-=On_ButtonUp;
		EasyTouch.On_TouchStart-=On_TouchStart;
	}
	
	void OnDestroy(){

		EasyJoystick.On_JoystickMove-=On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd-=On_JoystickMoveEnd;
		EasyButton.On_ButtonUp-=On_ButtonUp;
		EasyTouch.On_TouchStart-=On_TouchStart;
	}
	
	/// <summary>
	/// Scales the stick vector to unit length so any tilt moves at full speed: (0.3, 0.4) becomes
	/// (0.6, 0.8).
	/// </summary>
	void On_JoystickMove(MovingJoystick move)
	{
		float axisx = move.joystickAxis.x;
		float axisy = move.joystickAxis.y;
		float magnitude = Mathf.Sqrt(Mathf.Pow(axisx,2) + Mathf.Pow(axisy,2));
		float normalizedX = axisx / magnitude;
		float normalizedY = axisy / magnitude;
		joystickAxis=new Vector2(normalizedX,normalizedY);
		isTouched = true;
	}
        
	/// <summary>
	/// Clearing isTouched lets Update start the friction glide.
	/// </summary>
	void On_JoystickMoveEnd(MovingJoystick move)
	{
		joystickAxis = move.joystickAxis;
		isTouched = false;
	}
	
	public void On_TouchStart(Gesture gesture){
        // Touches over the reserved area, such as the joystick, do not shoot.
        if(!gesture.isHoverReservedArea){
			Shoot(gesture.position);
        }
    }	
			
	void On_ButtonUp(string buttonName)
	{
		if (buttonName == "Exit"){
		}
	}
		
	public void Start () {
		Session s = Util.GetSession();
		if(s!=null){
			s.calculateAttributes();
			
			Health health  = GetComponent<Health>();
			if (health != null) {
				// Health is INIT_PLAYER_HEALTH plus BASE_HEALTH per health point, and armor is
				// BASE_ARMOR per armor point; the armor bar shows only when armor is above zero.
				health.SetHealth(Constants.INIT_PLAYER_HEALTH + s.attributeScore.health * Constants.BASE_HEALTH);
				health.SetArmor(s.attributeScore.armor * Constants.BASE_ARMOR);
				if (hpGui != null) {
					hpGui.setArmorEnabled(s.attributeScore.armor>0);
				}
			}
			// Starting from the saved base keeps repeated Start calls from shortening the cooldown
			// again each time.
			coolDown = baseCoolDown;
			if(s.attributeScore.speed > 0){
				// Each speed point cuts the cooldown by 1/20: speed 4 turns 1.0 into 0.8.
				coolDown -= (coolDown*s.attributeScore.speed)/20;
			}
			
			string _weaponId = SaveUtil.getSelectedWeapon();
			if(!string.IsNullOrEmpty(_weaponId)){
				Entity _entity = s.getEntityById(_weaponId);
				
				UnityEngine.Object prefab = Resources.Load("Weapons/" + _entity.prefabName);
				if(prefab != null){
					
					// Clearing headHolder leaves the new weapon as its only child.
					Util.DestroyChildren(headHolder);
					GameObject instance = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
					instance.transform.parent = headHolder;
					instance.transform.localPosition=Vector3.zero;
					instance.transform.localRotation=Quaternion.identity;
					instance.transform.localScale=Vector3.one;
					weapon = instance.GetComponent<WeaponController>();
					weapon.bulletName = _entity.bulletName;
					if(s.attributeScore.damage > 0){
						// Each damage point adds 25: a score of 2 raises damage by 50.
						weapon.damage += s.attributeScore.damage * 25;
					}
					
					// In showcase mode the model is moved to the NGUI layer.
					if(showCase)
						Util.MoveToLayer(instance.transform, Constants.NGUI_LAYER);
				}
			}

			string ArmorId = SaveUtil.getString(Constants.SELECTED_ARMOR);
			if(!string.IsNullOrEmpty(ArmorId)){
						
				Entity _entity = s.getEntityById(ArmorId);
			
				UnityEngine.Object prefab = Resources.Load("Armors/" + _entity.prefabName);
				if(prefab != null){
					
					Util.DestroyChildren(armorHolder);
					GameObject instance = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
					instance.transform.parent = armorHolder;
					instance.transform.localPosition=Vector3.zero;
					instance.transform.localRotation=Quaternion.identity;
					instance.transform.localScale=Vector3.one;
					
					if(showCase)
						Util.MoveToLayer(instance.transform, Constants.NGUI_LAYER);
				}
			}
			
			// Speed is reset before items load because move-speed items add to it; the item holder
			// is cleared once so up to four items stack under it, and empty slot ids are skipped.
			speed = baseSpeed;
			Util.DestroyChildren(itemHolder);
			loadItemById(SaveUtil.getString(Constants.SELECTED_ITEM1));			
			loadItemById(SaveUtil.getString(Constants.SELECTED_ITEM2));			
			loadItemById(SaveUtil.getString(Constants.SELECTED_ITEM3));			
			loadItemById(SaveUtil.getString(Constants.SELECTED_ITEM4));			
		}
	}
	
	private void loadItemById(string itemId){
		if(!string.IsNullOrEmpty(itemId)){
			Session s = Util.GetSession();
			Entity _entity = s.getEntityById(itemId);
			
			// Items without a prefab give passive effects instead, matched by their ids.
			UnityEngine.Object prefab = Resources.Load("Items/" + _entity.prefabName);
			if(prefab != null){
				
				GameObject instance = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
				instance.transform.parent = itemHolder;
				instance.transform.localPosition=Vector3.zero;
				instance.transform.localRotation=Quaternion.identity;
				instance.transform.localScale=Vector3.one;
				
				// An aura on the item gets the tank as its initiator.
				AuraTrigger auraTrigger = instance.GetComponent<AuraTrigger>();
				if(auraTrigger != null){
					auraTrigger.initiatorGO = gameObject;
				}
			}else{
				if(Constants.ITEM_MOVE_SPEED.Equals(_entity.id)){
					int _itemLevel = s.getItemLevel(_entity.id);
					// Adds 0.2 speed per item level.
					speed += _itemLevel * Constants.MOVE_SPEED_PER_LEVEL;
				}else if(Constants.ITEM_INVIS.Equals(_entity.id)){
					 invisEnabled = true;
				}	
			}
		}
	}
	
	public void Shoot(Vector2 pos){
		// Ignored while the pointer is over an NGUI object or the game is paused.
		if (!UICamera.hoveredObject && !SinglePlayer.IsGamePaused()){
   			if(attackTimer == 0f){
				// The cooldown starts once the shot is accepted, before the ray is tested against
				// the ground.
				attackTimer = coolDown;
			   	// A horizontal plane through the tank turns the touch into a world point at the
			   	// tank's height.
			   	Plane plane = new Plane(Vector3.up, transform.position);
				Vector3 _posWithZ = new Vector3(pos.x,pos.y,0f);
				Ray ray = Camera.main.ScreenPointToRay(_posWithZ);
				float depth = 0;
				if (plane.Raycast(ray, out depth)) {
					Vector3 _targetVec = ray.GetPoint(depth);
					// Aiming at head height keeps the turn about the vertical axis.
					_targetVec.y = headHolder.position.y;
					Quaternion targetRotation = Quaternion.LookRotation(_targetVec - headHolder.position);
					headHolder.rotation = targetRotation;
					weapon.Fire(gameObject, _targetVec, headHolder.rotation);
					
							
					Quaternion q = Quaternion.AngleAxis(90, Vector3.down);
					
					Vector3 vec = headHolder.forward.normalized * Constants.FIRE_RECOIL_RANGE;
					vec = q * vec;
					// Recoil offset is forward turned 90 degrees about the down axis, scaled by
					// FIRE_RECOIL_RANGE at height 0.4, easing back to (0, 0.4, 0).
					vec.y=0.4f;
					if(tweenPosition){
						tweenPosition.enabled=true;
						tweenPosition.Reset();
						tweenPosition.from = vec;
						tweenPosition.to = new Vector3(0,0.4f,0);
						
					}

					if(weapon.audioFire != null){						
						weapon.audioFire.Play();
					}
					if(audioReload != null){						
						// The reload sound starts 0.2 seconds after the shot.
						audioReload.PlayDelayed(0.2f);
					}
					
					SinglePlayer.numOfFires++;
	       			}
	       		}
		}
	}
	
	void Update () {
		if(!SinglePlayer.gameOver){
			float _x = Input.GetAxis(Constants.Horizontal);
			float _y = Input.GetAxis(Constants.Vertical);
			bool isKeyPressed = false; 
			if(_x!=0 || _y!=0){
				isKeyPressed = true;
			}
			
			// Keyboard wins per axis; the joystick fills only an axis the keys leave at zero.
			if(_x==0){
				_x = joystickAxis.x;
			}
			if(_y==0){
				_y = joystickAxis.y;	
			}
			
			// While input is held the motion follows it; otherwise it shrinks by 0.88 each frame,
			// so 1.0 falls to about 0.28 after ten frames.
			if(isTouched || isKeyPressed){
				lastHorMov = _x;
				lastVerMov = _y;
			}else{
				lastHorMov *= friction;				
				lastVerMov *= friction;
			}
			
			transform.Translate(transform.right*lastHorMov*Time.deltaTime*speed);
			transform.Translate(transform.forward*lastVerMov*Time.deltaTime*speed);
			
			Vector3 v = new Vector3(lastHorMov,0,lastVerMov);
			if(v!=Vector3.zero){
				Quaternion targetRotation = Quaternion.LookRotation(v);
				// Slerp by deltaTime times 16 covers about 27% of the remaining turn per frame at
				// 60 frames per second.
				bodyHolder.rotation = Quaternion.Slerp (bodyHolder.rotation,targetRotation ,Time.deltaTime *16);
			}

			// updateTimer runs only while the game is not over.
			updateTimer();
		}
	}
	
	public void OnFinished(UITweener tween)
	{ 
	}
}
