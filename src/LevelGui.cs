using UnityEngine;
using Pathfinding.Serialization.JsonFx;

/// <summary>
/// One level button of the selected campaign, named after its level. It shows the saved stars and
/// stays locked until the level before it is won; level 1 is always open.
/// </summary>
public class LevelGui : MonoBehaviour
{
	public UISprite kilitSprite;
	public BoxCollider boxCollider;
	public UISprite[] stars;

	public void loadLevelGui ()
	{
		int level = Util.ToInt (gameObject.name);
		Session session = Util.GetSession ();
		CampaignInfo ci = null;
		if (session != null) {
			ci = (CampaignInfo)JsonReader.Deserialize (SaveUtil.getString (session.SelectedCampaign), typeof(CampaignInfo));
		}
		LevelInfo info = ci != null ? ci.GetLevel (level.ToString ()) : null;
		LevelInfo previous = ci != null ? ci.GetLevel ((level - 1).ToString ()) : null;
		int st = info != null ? info.st : 0;
		for (int i = 0; i < stars.Length; i++) {
			stars [i].spriteName = i < st ? Constants.YILDIZ_DOLU : Constants.YILDIZ_BOS;
		}
		bool open = level == 1 || (previous != null && previous.st > 0);
		boxCollider.enabled = open;
		kilitSprite.enabled = !open;
	}
}
