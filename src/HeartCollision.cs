/*
 * When the player enters this trigger, heals it by 50 if it has Health and plays the clip through
 * PlayClipAtPoint, so the sound outlasts the pickup that is then destroyed.
 */
using UnityEngine;

public class HeartCollision : MonoBehaviour {

	public AudioSource source;

	void Start () {
		
	}
	
	void Update () {
		
	}

	void OnTriggerEnter(Collider other){
		if (Constants.PLAYER.Equals(other.gameObject.tag)) {
			
			Transform colTransform = other.gameObject.transform;
			Health health = colTransform.GetComponent<Health>();
			if (health) {
				health.healing(50);
			}
			
			AudioSource.PlayClipAtPoint(source.clip, transform.position);

			Destroy(gameObject);
		}
	}
	
}
