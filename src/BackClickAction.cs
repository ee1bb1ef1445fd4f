using UnityEngine;

public class BackClickAction : MonoBehaviour {
	
	public string levelName;
	
	void Start(){
	}
	
	// Update is called once per frame
	void Update () {
	  // Escape loads levelName asynchronously; it must name a scene in the build.
	  if (Input.GetKeyDown(KeyCode.Escape)) {
         Application.LoadLevelAsync(levelName);
      } 
	}
	
}
