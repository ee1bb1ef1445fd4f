using UnityEngine;
using MiniJSON;

/// <summary>
/// Returns to the main menu on Escape; the Android back key also maps to Escape.
/// </summary>
public class LevelSelectEditor : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevelAsync("main-menu-ngui");
		}
	}
}
