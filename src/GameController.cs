using UnityEngine;

/// <summary>
/// Scene controller. Enemy spawning does nothing for now.
/// </summary>
public class GameController : MonoBehaviour
{
	private int currentEnemyCount;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void instantiateEnemy(int numberOfEnemies)
	{
	}
}
