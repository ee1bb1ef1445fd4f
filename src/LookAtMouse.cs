/*
 * Each physics step, turns the object about its vertical axis toward the point where a ray from
 * the main camera through the mouse meets a horizontal plane at the object's height.
 */
using UnityEngine;

public class LookAtMouse : MonoBehaviour
{
	public float speed;
	public Quaternion slowly;
	public Quaternion targetRotation;
	
	void FixedUpdate ()
	{
		Plane playerPlane = new Plane (Vector3.up, transform.position);
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		float hitdist = 0.0f;
		if (playerPlane.Raycast (ray, out hitdist)) {
			Vector3 targetPoint = ray.GetPoint (hitdist);
			
			targetRotation = Quaternion.LookRotation (targetPoint - transform.position);
			// Slerp clamps its factor to 1, so once speed times elapsed game time reaches 1 the
			// target rotation is used outright.
			Quaternion newRot = Quaternion.Slerp (transform.rotation, targetRotation, speed * Time.time);
			Vector3 rotate = transform.rotation.eulerAngles;
			rotate.y = newRot.eulerAngles.y - 90;
			transform.rotation = Quaternion.Euler(rotate);
		}
	}
}
