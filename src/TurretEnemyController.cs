/*
 * Runs a pop-up turret that fires rockets only while raised. goUp tweens it up and sets canFire
 * when the tween ends; goDown clears canFire and plays the tween backwards, and Start calls goDown
 * so it begins disarmed. While armed and the ray reaches the player, the head aims at the target
 * and a rocket launches when the attack timer is zero.
 */
using System;
using System.Linq;
using UnityEngine;

public class TurretEnemyController : EnemyController
{
	public Vector3 rotationsPerSecond = new Vector3(0, 0.1f, 0);
	public TweenPosition tweenPosition;
	private bool canFire = false;
	
	private Transform mTrans;
	private Transform enemyTrans;
	
	public void goUp()
	{
		if (tweenPosition)
		{
			tweenPosition.enabled = true;
			tweenPosition.from = new Vector3(enemyTrans.position.x,-0.4f,enemyTrans.position.z);
			tweenPosition.to = new Vector3(enemyTrans.position.x,0.1f,enemyTrans.position.z);
			tweenPosition.onFinished += OnFinished;
			tweenPosition.Play(true);
		}
	}
	
	public void goDown()
	{
		canFire = false;
		if (tweenPosition)
		{
			tweenPosition.enabled = true;
			tweenPosition.from = new Vector3(enemyTrans.position.x,-0.4f,enemyTrans.position.z);
			tweenPosition.to = new Vector3(enemyTrans.position.x,0.1f,enemyTrans.position.z);
			// Removing the handler keeps the finished descent from setting canFire; playing
			// backwards runs from y 0.1 down to -0.4.
			tweenPosition.onFinished -= OnFinished;
			tweenPosition.Play(false);
		}
	}
	
	public void OnFinished(UITweener tween)
	{
		canFire = true;
	}
	
	void Start()
	{
		enemyTrans=transform;
		mTrans = headHolder;
	
		Health health  = GetComponent<Health>();
	
		if (health != null) {
			health.SetHealth(Constants.BASE_HEALTH + Constants.HEALTH_PER_LEVEL * gameLevel);
		}
		
		goDown();
	}
	
	void Update()
	{
		if(target!=null && canFire)
		{
			Vector3 abovePosition = transform.position;
			
			abovePosition.y+=0.5f;
			Vector3 _vec = target.position-abovePosition;
			RaycastHit hit;
			
			if(Physics.Raycast(abovePosition,_vec,out hit,distance,Util.GetIgnoreLayer())){
				
				if(Constants.PLAYER.Equals(hit.transform.tag)){
					Debug.DrawRay(transform.position, _vec);
					// Unlike the basic enemy, the aim keeps the target's height.
					Quaternion targetRotation = Quaternion.LookRotation(target.position - headHolder.position);
					headHolder.rotation = targetRotation;
				
					if(attackTimer == 0f ){
						GameObject patlayan = (GameObject)Instantiate(Resources.Load("Bullets/PlaneRocket"),attackSpawn.position, headHolder.rotation);
						BulletCollision bulletCollision = patlayan.GetComponent<BulletCollision>();
						bulletCollision.initiatorGO = gameObject;
						// Level 3 adds three times DAMAGE_PER_LEVEL to the rocket's damage.
						bulletCollision.damage += gameLevel * Constants.DAMAGE_PER_LEVEL;

				        	// The rocket is spun 90 degrees about y after spawning, then pushed
				        	// with firePower along attackSpawn's forward rather than its own.
				        	patlayan.transform.Rotate(0, 90, 0);
						patlayan.rigidbody.AddForce(attackSpawn.forward*firePower);
						attackTimer = coolDown;

						if(audioFire != null){						
							audioFire.Play();
						}
		              }
	       			} 
				
	       		}
		}
		updateTimer();
	}
}
