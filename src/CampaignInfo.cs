using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved progress of one campaign, one LevelInfo per level.
/// </summary>
public class CampaignInfo
{
	public string name;
	public List<LevelInfo> levels = new List<LevelInfo> ();

	public LevelInfo GetLevel (string number)
	{
		foreach (LevelInfo level in levels) {
			if (level.no.ToString ().Equals (number)) {
				return level;
			}
		}
		return null;
	}

	/// <summary>
	/// A replay keeps the best stars and score already saved.
	/// </summary>
	public void AddLevelInfo (LevelInfo levelInfo)
	{
		LevelInfo saved = GetLevel (levelInfo.no.ToString ());
		if (saved == null) {
			levels.Add (levelInfo);
		} else {
			saved.st = Mathf.Max (saved.st, levelInfo.st);
			saved.po = Mathf.Max (saved.po, levelInfo.po);
		}
	}
}
