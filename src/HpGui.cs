using UnityEngine;

/// <summary>
/// The bars over a tank; the armour bar shows only while the tank has armour.
/// </summary>
public class HpGui : MonoBehaviour
{
	public GameObject armorBar;

	public void setArmorEnabled (bool enabled)
	{
		if (armorBar != null) {
			armorBar.SetActive (enabled);
		}
	}
}
