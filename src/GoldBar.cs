using UnityEngine;

/// <summary>
/// Shows the saved gold; Util.SetGoldLabels finds it by its GoldBar tag.
/// </summary>
public class GoldBar : MonoBehaviour
{
	public UILabel lblGold;

	void Start ()
	{
		lblGold.text = SaveUtil.GetGolds ().ToString ();
	}
}
