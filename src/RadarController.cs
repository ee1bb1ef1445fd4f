/*
 * Gives an enemy sight through a trigger volume. A visible player who enters becomes the target of
 * the controller and the path, at once with seeThrough, otherwise once a raycast from just above
 * the enemy reaches the player; the player leaving clears both. A bullet entering that a ray can
 * reach sends the enemy two units along the bullet's line, to whichever side is farther from the
 * bullet.
 */
using System.Collections;
using UnityEngine;

public class RadarController : MonoBehaviour {

	public BasicEnemyController controller;
	public AIPath path;

	public Transform target = null;
	public bool seeThrough = false;

	Vector3 startPos;
	Vector3 dir;

	IEnumerator WaitAndCallback(float waitTime) {
		// Retries every 0.2 s until the player is seen or OnTriggerExit clears target.
		while (target != null) {
			Vector3 abovePosition = controller.transform.position;
			abovePosition.y += 0.3f;
			Vector3 direction = target.position - abovePosition;
			RaycastHit hit;
			bool isHit = Physics.Raycast(abovePosition, direction.normalized, out hit, 100.0f, Util.GetIgnoreLayer());
			// Only a first hit tagged Player counts, so anything in between blocks sight;
			// Util.GetIgnoreLayer supplies the layer mask.
			if (isHit && Constants.PLAYER.Equals(hit.transform.tag)) {
				controller.target = target;
				path.target = target;
				break;
			}
			yield return new WaitForSeconds(waitTime * Time.timeScale);		
		}
	}

	void OnTriggerExit(Collider other) {
		if (Constants.PLAYER.Equals(other.gameObject.tag)) {
			target = null;
			controller.target = null;
			path.target = null;
		}	
	}
	
	public void Update() {
		Debug.DrawRay(startPos, dir, Color.yellow);
	}

	void OnTriggerEnter(Collider other) {
		// An invisible tank is taken as no target.
		if (Constants.PLAYER.Equals(other.gameObject.tag) && !other.GetComponent<TankController>().invisEnabled) {
			
			target = other.transform;
			
			if (seeThrough) {
				controller.target = target;
			    path.target = target;	
			} else {
				StartCoroutine(WaitAndCallback(0.2f));
			}
			
		} else if (Constants.BULLET.Equals(other.gameObject.tag) && path != null){
			
			Vector3 abovePosition = controller.transform.position;
			abovePosition.y += 0.5f;
			Vector3 bulletDir = other.transform.position - abovePosition;
			
			startPos = abovePosition;
			dir = bulletDir;
			
			RaycastHit hit;
			bool isHit = Physics.Raycast(abovePosition, bulletDir, out hit, 100.0f, Util.GetIgnoreLayer());
			if (isHit && Constants.BULLET.Equals(hit.transform.tag)) {
				Transform bulletTransform = other.gameObject.transform;
				Vector3 enemyPos = transform.parent.position;
				enemyPos.y = 0.5f;
				
				// Ray normalizes its direction, so GetPoint(2.0f) lies two units ahead of or
				// behind the enemy along the bullet's heading.
				Ray forwardRay = new Ray(enemyPos, bulletTransform.forward.normalized * 20);
				Ray backwardRay = new Ray(enemyPos, (-bulletTransform.forward).normalized * 20);
				Vector3 forwardPoint = forwardRay.GetPoint(2.0f);
				Vector3 backPoint = backwardRay.GetPoint(2.0f);
				
				forwardPoint.y = 0.5f;
				backPoint.y = 0.5f;
				
				float forwardDist = Vector3.Distance(forwardPoint, bulletTransform.position);
				float backDist = Vector3.Distance(backPoint, bulletTransform.position);
				
				// Example: with the enemy at the origin and a bullet at z = -5 heading +z, forward
				// is 7 away and back is 3, so the enemy moves forward, away from the bullet.
				if (forwardDist > backDist) {
					path.setGoPosition(forwardPoint);
				} else {
					path.setGoPosition(backPoint);
				}
			}
		} 
	}
	
}
