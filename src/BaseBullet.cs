using UnityEngine;

/// <summary>
/// Launches a bullet: its BulletCollision learns the shooter and the damage, and its rigidbody
/// takes the force.
/// </summary>
public class BaseBullet : MonoBehaviour
{
	public void Fire (Vector3 targetPoint, Vector3 force, GameObject initiator, int damage)
	{
		BulletCollision bulletCollision = GetComponent<BulletCollision> ();
		if (bulletCollision != null) {
			bulletCollision.initiatorGO = initiator;
			bulletCollision.damage = damage;
		}
		rigidbody.AddForce (force);
	}
}
