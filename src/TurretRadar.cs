/*
 * Sets the player as the turret's target and calls goUp when a visible player enters the trigger;
 * when the player leaves, it clears the target and calls goDown.
 */
using UnityEngine;

public class TurretRadar : MonoBehaviour {
	
	public TurretEnemyController controller;
	
	void OnTriggerEnter(Collider other) {
		// An invisible tank is taken as no target.
		if (Constants.PLAYER.Equals(other.gameObject.tag) && !other.GetComponent<TankController>().invisEnabled) {
			if (controller != null) {
				controller.target = other.gameObject.transform;
				controller.goUp();
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (Constants.PLAYER.Equals(other.gameObject.tag)) { 
			if (controller != null) {
				controller.target = null;
				controller.goDown();
			}
		}
	}
}
