/*
 * Persists campaign progress, gold, owned items and the chosen weapon in PlayerPrefs, each value
 * encrypted through Security with the current session's buttonName. Every read and write goes
 * through Util.GetSession, so with no session, writes are dropped and reads return an empty
 * string, zero or null. SaveProgress reads the campaign JSON with getString and decides whether
 * the level is being cleared for the first time. It then adds the computed gold award and writes
 * the campaign back with saveString.
 */
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class SaveUtil
{
	public static int SaveProgress(string campaign, int currentLevel, int score, int stars, int maxBonus)
	{
		LevelInfo levelInfo = new LevelInfo();
		levelInfo.no = currentLevel;
		levelInfo.po = score;
		levelInfo.st = stars;
		string json = getString(campaign);
		CampaignInfo campaignInfo = null;
		if (!string.IsNullOrEmpty(json))
		{
			try
			{
				campaignInfo = (CampaignInfo)JsonReader.Deserialize(json, typeof(CampaignInfo));
			}
			catch
			{
				Debug.Log("Exception while saving progress!");
			}
		}
		// A level counts as a first clear when no campaign could be read, the level is absent, or
		// its saved star count is below 1; a campaign that fails to deserialize is replaced by a
		// new one.
		bool firstClear = false;
		if (campaignInfo == null)
		{
			firstClear = true;
			campaignInfo = new CampaignInfo();
		}
		else
		{
			LevelInfo level = campaignInfo.GetLevel(currentLevel.ToString());
			if (level != null)
			{
				if (level.st < 1)
				{
					firstClear = true;
				}
			}
			else
			{
				firstClear = true;
			}
		}
		float scoreRatio = (float)score / maxBonus;
		int tier = (int)Mathf.Ceil(currentLevel / 8f);
		// Example: level 10 gives tier ceil(10/8) = 2, and a score of 50 out of 100 gives 0.5 *
		// 421 * 2 = 421, plus 2000 on a first clear, for 2421.
		int award = 1000 * (firstClear ? tier : 0) + (int)Mathf.Ceil(scoreRatio * 421f * tier);
		Session session = Util.GetSession();
		if (session != null)
		{
			// Gold is added only when a session exists, but the award is still returned to the
			// caller.
			int golds = Util.ToInt(Security.Decrypt(PlayerPrefs.GetString("k"), session.buttonName));
			PlayerPrefs.SetString("k", Security.Encrypt((golds + award).ToString(), session.buttonName));
		}
		campaignInfo.name = campaign;
		campaignInfo.AddLevelInfo(levelInfo);
		saveString(campaign, JsonWriter.Serialize(campaignInfo));
		return award;
	}

	public static int GetGolds()
	{
		Session session = Util.GetSession();
		if (session != null)
		{
			return Util.ToInt(Security.Decrypt(PlayerPrefs.GetString("k"), session.buttonName));
		}
		return 0;
	}

	public static void SetGolds(int total)
	{
		Session session = Util.GetSession();
		if (session != null)
		{
			Debug.Log("SetGolds:" + total);
			PlayerPrefs.SetString("k", Security.Encrypt(total.ToString(), session.buttonName));
		}
	}

	public static void saveEntityMap(Dictionary<string, int> map)
	{
		Session session = Util.GetSession();
		if (session != null)
		{
			PlayerPrefs.SetString(Constants.PLAYER_ITEMS, Security.Encrypt(JsonWriter.Serialize(map), session.buttonName));
		}
	}

	public static Dictionary<string, int> getEntityMap()
	{
		Session session = Util.GetSession();
		if (session != null)
		{
			string stored = PlayerPrefs.GetString(Constants.PLAYER_ITEMS);
			Dictionary<string, int> map;
			// The map is always returned with at least key "1" set to 1: it is seeded and saved
			// when nothing is stored, when decoding fails, or when the decoded map is empty.
			if (!string.IsNullOrEmpty(stored))
			{
				try
				{
					map = (Dictionary<string, int>)JsonReader.Deserialize(Security.Decrypt(stored, session.buttonName), typeof(Dictionary<string, int>));
					if (map == null)
					{
						map = new Dictionary<string, int>();
					}
					if (map.Count == 0)
					{
						map.Add("1", 1);
						Debug.Log("1 added");
						saveEntityMap(map);
					}
					return map;
				}
				catch
				{
					map = new Dictionary<string, int>();
					if (map.Count == 0)
					{
						map.Add("1", 1);
						Debug.Log("1.1 added");
						saveEntityMap(map);
					}
				}
			}
			else
			{
				map = new Dictionary<string, int>();
				map.Add("1", 1);
				Debug.Log("1.2 added," + map.Count);
				saveEntityMap(map);
			}
			return map;
		}
		return null;
	}

	public static void saveString(string key, string value)
	{
		Session session = Util.GetSession();
		if (session != null)
		{
			PlayerPrefs.SetString(key, Security.Encrypt(value, session.buttonName));
		}
	}

	public static string getString(string key)
	{
		Session session = Util.GetSession();
		if (session != null)
		{
			return Security.Decrypt(PlayerPrefs.GetString(key), session.buttonName);
		}
		return string.Empty;
	}

	public static string getSelectedWeapon()
	{
		string weaponId = getString(Constants.SELECTED_WEAPON);
		// Defaults to weapon "1" and stores it so later reads find it.
		if (string.IsNullOrEmpty(weaponId))
		{
			weaponId = "1";
			saveString(Constants.SELECTED_WEAPON, weaponId);
		}
		return weaponId;
	}
}
