/*
 * The state picks the click action: SHOW opens showPanel, and when a parameter is set it first
 * stores it as the session campaign and afterwards refreshes each LevelGui-tagged object; HIDE
 * messages NGUIController or goes back; CLOSE closes the window.
 */
using UnityEngine;

public class WindowAction : MonoBehaviour {

	public enum WindowState {
		SHOW,
		HIDE,
		CLOSE
	}
	
	public WindowState state = WindowState.SHOW;
	
	public UIPanel showPanel;
	
	public string parameter;
	
	void OnClick() {
		
		switch(state){
			case WindowState.SHOW:
				if (!string.IsNullOrEmpty(parameter)) {
					Session session = Util.GetSession();	
					session.SelectedCampaign = parameter;
					UIWindow.Show(showPanel);
					
					GameObject[] tagged = GameObject.FindGameObjectsWithTag(Constants.LevelGui);
					foreach(GameObject levelGo in tagged ){
						// Runs after the campaign is stored and the panel is shown; tagged objects
						// without a LevelGui are skipped.
						LevelGui script = levelGo.GetComponent<LevelGui>();
						if (script) {
							script.loadLevelGui();
						}	
					}
							
				} else {
					UIWindow.Show(showPanel);	
				}
				break;	
			case WindowState.HIDE:
				if (UIWindow.current == showPanel) {
					GameObject rootObject = GameObject.FindGameObjectWithTag(Constants.NGUIController);
					if (rootObject) {
						rootObject.SendMessage(gameObject.name + "Click");
					}
				} else {
					UIWindow.GoBack();
				}
				break;
			case WindowState.CLOSE:
					UIWindow.Close();
				break;
		}
		
	}
	
}
