using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

/// <summary>
/// Persists campaign progress, gold and owned items in PlayerPrefs, each value encrypted with the
/// current session's buttonName; with no session every write is skipped.
/// </summary>
public class SaveUtil
{
	/// <summary>
	/// Returns the gold awarded for this finish and adds it to the stored total under key "k".
	/// </summary>
	public static int SaveProgress(string campaign, int currentLevel, int score, int stars, int maxBonus)
	{
		LevelInfo levelInfo = new LevelInfo();
		levelInfo.no = currentLevel;
		levelInfo.po = score;
		levelInfo.st = stars;
		string @string = getString(campaign);
		CampaignInfo campaignInfo = null;
		if (!string.IsNullOrEmpty(@string))
		{
			try
			{
				campaignInfo = (CampaignInfo)JsonReader.Deserialize(@string, typeof(CampaignInfo));
			}
			catch
			{
				Debug.Log("Exception while saving progress!");
			}
		}
		// True when the level counts as newly cleared: no saved campaign, no record for this
		// level, or a record with fewer than one star.
		bool flag = false;
		if (campaignInfo == null)
		{
			flag = true;
			campaignInfo = new CampaignInfo();
		}
		else
		{
			LevelInfo level = campaignInfo.GetLevel(currentLevel.ToString());
			if (level != null)
			{
				if (level.st < 1)
				{
					flag = true;
				}
			}
			else
			{
				flag = true;
			}
		}
		// Score ratio; with maxBonus zero this becomes infinity or NaN before the cast below.
		float num = (float)score * 1f / (float)maxBonus;
		// Tier grows by one every eight levels: levels 1-8 give 1, level 9 gives 2.
		int num2 = (int)Mathf.Ceil((float)currentLevel / 8f);
		// Example: first clear of level 9 with score 50 of 100 gives 1000*2 + ceil(0.5*421*2) =
		// 2421; a replay gives only 421.
		int num3 = 1000 * ((!flag) ? 0 : num2) + (int)Mathf.Ceil(num * 421f * (float)num2);
		Session session = Util.GetSession();
		if (session != null)
		{
			// An unreadable or missing total parses to 0, so the award then becomes the whole
			// balance.
			string s = PlayerPrefs.GetString("k");
			string s2 = Security.Decrypt(s, session.buttonName);
			int num4 = Util.ToInt(s2);
			int num5 = num4 + num3;
			string s3 = Security.Encrypt(num5.ToString(), session.buttonName);
			PlayerPrefs.SetString("k", s3);
		}
		campaignInfo.name = campaign;
		// The new record is added even for a replay; AddLevelInfo decides how it merges with an
		// existing one.
		campaignInfo.AddLevelInfo(levelInfo);
		string s4 = JsonWriter.Serialize(campaignInfo);
		saveString(campaign, s4);
		return num3;
	}

	public static int GetGolds()
	{
		Session session = Util.GetSession();
		if (session != null)
		{
			string s = PlayerPrefs.GetString("k");
			string s2 = Security.Decrypt(s, session.buttonName);
			int num = Util.ToInt(s2);
			return num;
		}
		return 0;
	}

	public static void SetGolds(int total)
	{
		Session session = Util.GetSession();
		if (session != null)
		{
			Debug.Log("SetGolds:" + total);
			string s = Security.Encrypt(total.ToString(), session.buttonName);
			PlayerPrefs.SetString("k", s);
		}
	}

	public static void saveEntityMap(Dictionary<string, int> map)
	{
		Session session = Util.GetSession();
		if (session != null)
		{
			string value = JsonWriter.Serialize(map);
			string value2 = Security.Encrypt(value, session.buttonName);
			PlayerPrefs.SetString(Constants.PLAYER_ITEMS, value2);
		}
	}

	/// <summary>
	/// Always returns a map with at least entry "1" = 1 while a session exists, writing that
	/// default back when the stored map is empty, missing or unreadable; null without a session.
	/// </summary>
	public static Dictionary<string, int> getEntityMap()
	{
		Session session = Util.GetSession();
		if (session != null)
		{
			string @string = PlayerPrefs.GetString(Constants.PLAYER_ITEMS);
			Dictionary<string, int> dictionary;
			if (!string.IsNullOrEmpty(@string))
			{
				try
				{
					string s = Security.Decrypt(@string, session.buttonName);
					dictionary = (Dictionary<string, int>)JsonReader.Deserialize(s, typeof(Dictionary<string, int>));
					if (dictionary == null)
					{
						dictionary = new Dictionary<string, int>();
					}
					if (dictionary.Count == 0)
					{
						dictionary.Add("1", 1);
						Debug.Log("1 added");
						saveEntityMap(dictionary);
					}
					return dictionary;
				}
				catch
				{
					dictionary = new Dictionary<string, int>();
					if (dictionary.Count == 0)
					{
						dictionary.Add("1", 1);
						Debug.Log("1.1 added");
						saveEntityMap(dictionary);
					}
				}
			}
			else
			{
				dictionary = new Dictionary<string, int>();
				dictionary.Add("1", 1);
				Debug.Log("1.2 added," + dictionary.Count);
				saveEntityMap(dictionary);
			}
			return dictionary;
		}
		return null;
	}

	public static void saveString(string key, string value)
	{
		Session session = Util.GetSession();
		if (session != null)
		{
			string value2 = Security.Encrypt(value, session.buttonName);
			PlayerPrefs.SetString(key, value2);
		}
	}

	public static string getString(string key)
	{
		Session session = Util.GetSession();
		if (session != null)
		{
			string @string = PlayerPrefs.GetString(key);
			string s = Security.Decrypt(@string, session.buttonName);
			return s;
		}
		return string.Empty;
	}

	/// <summary>
	/// Weapon "1" is the default and is stored on first read so later reads agree.
	/// </summary>
	public static string getSelectedWeapon()
	{
		string text = getString(Constants.SELECTED_WEAPON);
		if (string.IsNullOrEmpty(text))
		{
			text = "1";
			saveString(Constants.SELECTED_WEAPON, text);
		}
		return text;
	}
}
