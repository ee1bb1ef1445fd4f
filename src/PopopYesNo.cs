using UnityEngine;

/// <summary>
/// Root of the yes/no and OK popup prefabs, tagged Popup.
/// </summary>
public class PopopYesNo : MonoBehaviour
{
	public ButtonAction yesAction;
	public ButtonAction noAction;
	public string message;
	public UILabel lblMessage;
}
