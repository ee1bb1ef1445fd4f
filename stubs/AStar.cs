// Stand-in for the A* Pathfinding Project (Aron Granberg): no graph is searched; a path is the
// straight line from start to end, and graph updates are taken and left unused.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public class Path
	{
		public bool error;
		public List<Vector3> vectorPath = new List<Vector3>();
	}

	public class GraphUpdateObject
	{
		public Bounds bounds;
		public GraphUpdateObject(Bounds b) { bounds = b; }
	}

	public delegate void OnPathDelegate(Path p);
}

public class Seeker : MonoBehaviour
{
	public Pathfinding.Path StartPath(Vector3 start, Vector3 end, Pathfinding.OnPathDelegate callback)
	{
		Pathfinding.Path path = new Pathfinding.Path();
		path.vectorPath.Add(start);
		path.vectorPath.Add(end);
		if (callback != null) callback(path);
		return path;
	}
}

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	void Awake() { active = this; }

	public void UpdateGraphs(Pathfinding.GraphUpdateObject update) { }

	public void UpdateGraphs(Pathfinding.GraphUpdateObject update, float delay) { }
}

/// <summary>Walks its object toward the go position, else toward the target, stopping endReachedDistance short.</summary>
public class AIPath : MonoBehaviour
{
	public Transform target;
	public float speed = 1.5f;
	public float endReachedDistance = 2f;
	bool hasGoPosition;
	Vector3 goPosition;

	public void setGoPosition(Vector3 position)
	{
		goPosition = position;
		hasGoPosition = true;
	}

	void Update()
	{
		if (!hasGoPosition && target == null) return;
		Vector3 goal = hasGoPosition ? goPosition : target.position;
		goal.y = transform.position.y;
		float step = speed * Time.deltaTime;
		if (hasGoPosition) {
			transform.position = Vector3.MoveTowards(transform.position, goal, step);
			hasGoPosition = transform.position != goal;
		} else if (Vector3.Distance(transform.position, goal) > endReachedDistance) {
			transform.position = Vector3.MoveTowards(transform.position, goal, step);
		}
	}
}
