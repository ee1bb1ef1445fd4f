/*
 * On click, when the session has no level selected, hides the UI, shows the loading panel, stores
 * the level number parsed from the parent object's name in the session and starts loading the
 * single-player-ngui scene asynchronously. Meanwhile a coroutine on the panel writes one to three
 * cycling dots into the localized loading text every half second.
 */
using System.Collections;
using UnityEngine;

public class LoadAction : MonoBehaviour {

	AsyncOperation async;
	float wid = 0;
	float hei = 0;
	string strLoading = string.Empty;
	
	Rect rectHalf  = new Rect(Screen.width/2, 0, 300, 50);
    Rect rectHalf2 = new Rect(Screen.width/2, 50, 300, 50);
	int barWidth  = 300;
    int barHeight = 50;
		
	void OnClick() {		
		Session session = Util.GetSession();	
		if (session != null && !session.isLevelSelected) {
			LoadLevel();	
		}
	}
	
	void Start() {
		strLoading = Localization.Localize("Loading");
		
		int centerWidth = Screen.width/2;
	    int centerHeight = Screen.height/2;
		wid =  centerWidth - (barWidth/2);
	    // Example on an 800x480 screen with a 300x50 bar: wid = 400 - 150 = 250 and hei = 240 - 48
	    // = 192.
	    hei =  centerHeight - (barHeight - 2);
		
		rectHalf  = new Rect(wid, hei, barWidth, barHeight);
    	rectHalf2 = new Rect(wid, hei + 30, barWidth, barHeight);
	}
	
	IEnumerator LoadALevel(string levelName){
		async = Application.LoadLevelAsync(levelName);
		yield return new WaitForSeconds(0.5f);
		yield return async;
	}
	
	IEnumerator NewGame(string levelName, LoadingPanel panel) {
		async = Application.LoadLevelAsync(levelName);
		yield return async;
		while (!async.isDone) {
			yield return new WaitForSeconds(0.5f * Time.timeScale);
			panel.lblProgress.text = string.Format("Loading.. {0:N0}%", async.progress * 100);
			yield return async;
		}
		
		Debug.Log("Loading complete");
	}
	
    IEnumerator myLoadLevelAsync(float waitTime, LoadingPanel panel) {
		int counter=0;
		string dots = null;
		while(true) {
			// counter % 3 cycles through 0, 1 and 2, giving one, two and three dots and then
			// repeating.
			switch(counter%3)
		    {
		        case 0: dots = "."; break;
		        case 1: dots = ".."; break;
		        case 2: dots = "..."; break;
		     }
		    counter++;
			
			// strLoading serves as the format string, so any {0} in it receives the dots.
			panel.lblProgress.text = string.Format(strLoading, dots);
					
			yield return new WaitForSeconds(waitTime);
		}
		
    }
	
	public void LoadLevel() {
				
		GameObject rootObject = GameObject.FindGameObjectWithTag(Constants.NGUIController);
		if (rootObject != null) {
			NGUIController script = rootObject.GetComponent<NGUIController>();
			if (script != null) {
				script.ActivateAllExcept(false, null);
						
				NGUITools.SetActive(script.loadingPanel.gameObject, true);
						
				string selectedLevel = transform.parent.name;
				int level = Util.ToInt(selectedLevel);
			
				Session session = Util.GetSession();	
				if(session != null) {
					session.SelectedLevel = level;					
					session.isLevelSelected = true;
				}
						
				LoadingPanel panel = script.loadingPanel.GetComponent<LoadingPanel>();
				
				
				async = Application.LoadLevelAsync("single-player-ngui");
				  // Runs on the panel rather than on this object and loops forever, so it stops
				  // only when the panel is disabled or destroyed.
				  panel.StartCoroutine(myLoadLevelAsync(0.5f, panel));
			}
		}
	}
}
