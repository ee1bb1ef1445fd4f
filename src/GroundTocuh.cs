/*
 * Logs the name of each object that collides with this one and every contact point of that
 * collision, while Start and Update do nothing.
 */
using UnityEngine;

public class GroundTocuh : MonoBehaviour {

	void OnCollisionEnter (Collision col) {
		Debug.Log ("col:" + col.gameObject.name + ",p:" + col.gameObject);
		string contactPoints = string.Empty;
		foreach(ContactPoint contact in col.contacts){
			contactPoints += "[" + contact.point  + "]";
		}
		Debug.Log ("contact:" + contactPoints);

	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
