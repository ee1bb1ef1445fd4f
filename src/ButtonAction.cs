/*
 * Forwards a click as a SendMessage call to the NGUIController-tagged object, naming the method by
 * actionName or else by the object's name plus Click.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour {

	public string actionName;
	public string parameter;
	
	void OnClick() {
			
		string defaultMethodName = string.IsNullOrEmpty(actionName) ? gameObject.name + "Click" : actionName;
		
		
        GameObject rootObject = GameObject.FindGameObjectWithTag(Constants.NGUIController);
        if (rootObject) {
			if (string.IsNullOrEmpty(parameter)) {
           		// An actionName of LoadLevelClick passes the parent's name as the argument.
           		if ("LoadLevelClick".Equals(actionName)) {
					string selectedLevel = transform.parent.name;
					rootObject.SendMessage(defaultMethodName, selectedLevel); 
				} else {
					rootObject.SendMessage(defaultMethodName);
				}
			} else {
				rootObject.SendMessage(defaultMethodName, parameter);
			}
        }
	}
}
