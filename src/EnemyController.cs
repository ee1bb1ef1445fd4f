/*
 * Holds the settings every enemy shares: level, sight range, launch force, target and mount
 * points.
 */
using UnityEngine;

public class EnemyController : UnitController
{
	public int gameLevel = 1;
	public AudioSource audioFire;
	public float distance = 100f;
	public float firePower = 500f;
	public Transform target;
	public Transform attackSpawn;
	public Transform headHolder;
}
