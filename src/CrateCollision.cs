/*
 * Breaks a crate when a bullet enters its trigger: it hides and disables the crate, spawns a
 * randomly turned explosion under the Junks object and may drop a heart.
 */
using System.Collections;
using UnityEngine;

public class CrateCollision : MonoBehaviour {
		
	public Transform plane;
	public Transform box;
	
	public GameObject junks;
	
	void Start () {
		junks = GameObject.FindGameObjectWithTag("Junks");
		
	}
	
	void Update () {
		
	}
	
	void OnCollisionEnter(Collision col)
	{	
	}

	void OnTriggerEnter(Collider other){
		if (Constants.BULLET.Equals(other.gameObject.tag)) {
			box.renderer.enabled = false;
			// Disabling the collider stops further triggers, so a crate breaks only once.
			collider.enabled = false;
			
			float angle = Random.Range(0f, 1f);
			
			Quaternion rotation = Quaternion.identity;
			rotation.y += angle;
			GameObject clone = (GameObject) Instantiate(Resources.Load("Crate Explotion"), transform.position, rotation);
			clone.transform.parent = junks.transform;
			
			// Range(0, 10) yields 0 to 9; values 4 to 9 spawn a heart, a six-in-ten chance.
			int rand = Random.Range(0, 10);
			if (rand > 3) {
				GameObject heart = (GameObject) Instantiate(Resources.Load("Heart"), transform.position, Quaternion.identity);
				heart.transform.parent = junks.transform;
			}
		}
	}
	
	IEnumerator WaitForIt(){
		Debug.Log("aaaa " );
		yield return new WaitForSeconds(0.001f);
		
		Debug.Log("bb");
		
	}
	
}
