/*
 * Moves a CharacterController along an A* path. Start asks the Seeker for a path from the current
 * position to targetPosition, and OnPathComplete keeps that path only if it has no error.
 * FixedUpdate then steers toward one waypoint at a time.
 */
using Pathfinding;
using UnityEngine;

public class AStarAITest : MonoBehaviour
{
	public Vector3 targetPosition;

	private Seeker seeker;

	private CharacterController controller;

	public Path path;

	public float speed = 100f;

	public float nextWaypointDistance = 3f;

	private int currentWaypoint;

	public void Start()
	{
		seeker = GetComponent<Seeker>();
		controller = GetComponent<CharacterController>();
		seeker.StartPath(base.transform.position, targetPosition, OnPathComplete);
	}

	public void OnPathComplete(Path p)
	{
		Debug.Log("Yey, we got a path back. Did it have an error? " + p.error);
		if (!p.error)
		{
			path = p;
			currentWaypoint = 0;
		}
	}

	public void FixedUpdate()
	{
		if (path == null)
		{
			return;
		}
		if (currentWaypoint >= path.vectorPath.Count)
		{
			Debug.Log("End Of Path Reached");
			return;
		}
		Vector3 normalized = (path.vectorPath[currentWaypoint] - base.transform.position).normalized;
		// SimpleMove takes a velocity, so the speed is scaled by the fixed step: with speed 100
		// and a 0.02 s step, the object moves at 2 units per second.
		normalized *= speed * Time.fixedDeltaTime;
		controller.SimpleMove(normalized);
		if (Vector3.Distance(base.transform.position, path.vectorPath[currentWaypoint]) < nextWaypointDistance)
		{
			currentWaypoint++;
			return;
		}
	}
}
