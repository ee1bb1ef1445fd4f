// Stand-in for the AdMob plug-in (an ad service): shows no ads, it only records whether one would show.
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
	public bool visible;

	public void Show() { visible = true; }

	public void Hide() { visible = false; }
}
