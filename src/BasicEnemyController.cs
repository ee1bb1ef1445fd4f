/*
 * Arms an enemy at start and shoots at its target whenever a ray reaches the player. Start scales
 * health by gameLevel and mounts the weapon prefab named by weaponName under headHolder. Update
 * turns the head toward a visible target and fires through that weapon when the attack timer is
 * zero, with a recoil tween.
 */
using System;
using System.Linq;
using UnityEngine;

public class BasicEnemyController : EnemyController
{
	public TweenPosition tweenPosition;
	public WeaponController weapon;
	public Vector3 abovePosition;
	public string weaponName;
	public string bulletName;
	public bool seeThrough = false;
	
	// Use this for initialization
	void Start () {
		Health health  = GetComponent<Health>();
		if (health != null) {
			health.SetHealth(Constants.BASE_HEALTH + Constants.HEALTH_PER_LEVEL * gameLevel);
		}	
		// Without a matching prefab the head is left untouched and weapon keeps its inspector
		// value.
		UnityEngine.Object prefab = Resources.Load("Weapons/" + weaponName);
		if(prefab!=null){
			Util.DestroyChildren(headHolder);
			GameObject instance = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
			instance.transform.parent = headHolder;
			instance.transform.localPosition=Vector3.zero;
			instance.transform.localRotation=Quaternion.identity;
			instance.transform.localScale=Vector3.one;
			weapon = instance.GetComponent<WeaponController>();
			weapon.bulletName = bulletName;
			// Damage adds to the prefab's own value, but bullet speed is replaced: level 2 gives
			// 500 plus twice BULLET_SPEED_PER_LEVEL.
			weapon.damage += gameLevel * Constants.DAMAGE_PER_LEVEL;
			weapon.bulletSpeed = 500 + gameLevel*Constants.BULLET_SPEED_PER_LEVEL;
		}
	}
	
	// Update is called once per frame
	void Update () {
		updateTimer();
		if(target==null){
			return;
		}
		
		// The ray starts 0.3 above the enemy's position, so the enemy does not see its own base.
		abovePosition = transform.position;
		abovePosition.y+=0.3f;
		Vector3 _vec = target.position-abovePosition;
		RaycastHit hit;
		
		if(Physics.Raycast(abovePosition, _vec, out hit, distance, Util.GetIgnoreLayer())){
			// A ray that hits nothing does nothing; seeThrough only lets any first hit, not just
			// the player, count as sight.
			if(seeThrough || Constants.PLAYER.Equals(hit.transform.tag) ){
				
				Vector3 _targetVec = target.position;
				// Flattening the aim point to head height keeps the rotation about the vertical
				// axis.
				_targetVec.y = headHolder.position.y;
				Quaternion targetRotation = Quaternion.LookRotation(_targetVec - headHolder.position);
				headHolder.rotation = targetRotation;
				
				if(attackTimer == 0f ){
					attackTimer = coolDown;
					
					weapon.Fire(gameObject, _targetVec, headHolder.rotation);
					
					Quaternion q = Quaternion.AngleAxis(90, Vector3.down);
					
					Vector3 vec = headHolder.forward.normalized * Constants.FIRE_RECOIL_RANGE;
					vec = q * vec;
					vec.y=0.8f;
					if(tweenPosition){
						tweenPosition.enabled=true;
						tweenPosition.Reset();
						tweenPosition.from = vec;
						tweenPosition.to = new Vector3(0,0.8f,0);
						
					}

					if(weapon.audioFire != null){						
						weapon.audioFire.Play();
					}
	              }
       		} 
		}
	}
}
