/*
 * Binds a checkbox to a PlayerPrefs string, restoring it at start and, on each change, saving it
 * and muting or unmuting all audio.
 */
using UnityEngine;

public class CheckBoxAction : MonoBehaviour {
	
	public string prefName;
	
	void Start() {		
		UICheckbox checkBox = GetComponent<UICheckbox>();
		if (checkBox != null) {
			checkBox.onStateChange += OnActivateDelegate;	
			if (!string.IsNullOrEmpty(prefName)) {
				string value = PlayerPrefs.GetString(prefName);
				// Anything but the disabled value, including a missing key, checks the box.
				checkBox.isChecked = Constants.DISABLED.Equals(value) ? false : true;
			}
		}
	}
	
	void OnActivateDelegate(bool isActive){
		if (!string.IsNullOrEmpty(prefName)) {
			PlayerPrefs.SetString(prefName, (isActive ? Constants.ENABLED : Constants.DISABLED));
			AudioListener.volume = (isActive ? 1 : 0);
		}		
	}
}
