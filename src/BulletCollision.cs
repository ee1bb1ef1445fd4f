/*
 * Handles a bullet entering a trigger: it ignores objects off layer 0, objects tagged Lower, its
 * shooter and the shooter's aura, then counts tank hits, spawns an explosion, applies damage and
 * destroys the bullet.
 */
using UnityEngine;

public class BulletCollision : MonoBehaviour {

	public int damage = 50;
	public Transform explosionPrefab;
	public GameObject initiatorGO;
	public float height = 0.0f;

	void OnCollisionEnter(Collision col) {
		Debug.Log("col:" + col.gameObject.name);
	}
	
	void OnTriggerEnter(Collider other) {
		
 		if (other.gameObject.layer != Constants.DEFAULT_LAYER) {
			return;	
		}
		
		if (Constants.LOWER.Equals(other.gameObject.tag)) {
			return;
		}
		
		if (other.gameObject == initiatorGO) {
			return;
		}
		
		// Skips aura triggers owned by the same shooter, so a shooter's own aura does not stop its
		// bullets.
		AuraTrigger trigger = other.gameObject.GetComponent<AuraTrigger>();
		if ( trigger != null && trigger.initiatorGO == initiatorGO ) {
			return;
		}
		
		if (other.gameObject.tag.Equals(Constants.TANK)) {
			SinglePlayer.numOfHits++;
		}
		  
		Vector3 pos = transform.position;
		pos.y += height;
		  
		Instantiate(explosionPrefab, pos, Quaternion.identity);
	  
		Health health = other.gameObject.GetComponent<Health>();
		if (health != null) {
			health.adjustHealth(damage);
		}
		
		Destroy(gameObject);
	}
}
