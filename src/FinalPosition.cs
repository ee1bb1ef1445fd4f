/*
 * Ends the game when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class FinalPosition : MonoBehaviour {

	void Start () {
			
	}
	
	
	void OnTriggerEnter(Collider other){
		if (Constants.PLAYER.Equals(other.gameObject.tag)) {
			GameUtil.doGameOver();
		}
	}
}
