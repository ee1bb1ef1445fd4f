/*
 * Gathers static helpers used across scenes: a layer mask, UI label updates over tagged objects,
 * price and integer parsing, tile levels loaded from Resources, recursive layer and child
 * operations, a binary file round trip, and the shared Session. Level loading runs getLevel, then
 * readFile, which joins the asset's lines, then getTileFromString, which turns a JSON array of
 * objects into Tile values.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Util : MonoBehaviour
{
	private const string Path = "/data.dat";

	private static int layerMask;

	public static Vector3 DUMMY_VECTOR = new Vector3(-10000f, 0f, 0f);

	/// <summary>
	/// 256 is bit 8, so after inversion the mask selects every layer except layer 8; GetIgnoreLayer
	/// returns 0 until this runs.
	/// </summary>
	public static void SetIgnoreLayer()
	{
		layerMask = 256;
		layerMask = ~layerMask;
	}

	public static int GetIgnoreLayer()
	{
		return layerMask;
	}

	public static void SetResultLabel(string val)
	{
		GameObject labelObject = GameObject.Find("lblResultbtn");
		if (labelObject != null)
		{
			labelObject.GetComponent<UILabel>().text += val;
		}
	}

	public static void SetGoldLabels(string val)
	{
		foreach (GameObject goldBar in GameObject.FindGameObjectsWithTag("GoldBar"))
		{
			goldBar.GetComponent<GoldBar>().lblGold.text = val;
		}
	}

	public static void HidePopups()
	{
		GameObject[] popups = GameObject.FindGameObjectsWithTag(Constants.Popup);
		if (popups != null)
		{
			DestroyGameObjects(popups);
		}
	}

	public static int CalculatePrice(int level, int price)
	{
		if (level < 1)
		{
			return price;
		}
		// Level times price is divided by 2 with integer division: level 1 at price 5 gives 5 + 2
		// = 7, and level 3 at price 100 gives 250.
		return price + level * price / 2;
	}

	public static int ToInt(string o)
	{
		int result = 0;
		int.TryParse(o, out result);
		return result;
	}

	public static List<Tile> getLevel(int level, string campaign)
	{
		string path = string.Format("Levels/{0}/level-{1}", campaign, level);
		string s = readFile(path);
		return getTileFromString(s);
	}

	public static List<Tile> getTileFromString(string s)
	{
		if (s == null)
		{
			return null;
		}
		List<Tile> tiles = null;
		List<object> entries = null;
		try
		{
			entries = (List<object>)MiniJSON.Json.Deserialize(s);
		}
		catch
		{
			return null;
		}
		// Objects missing x, y or t are skipped by the empty catch, non-numeric coordinates become
		// 0 through ToInt, and r is read only when present.
		if (entries != null)
		{
			tiles = new List<Tile>();
			foreach (Dictionary<string, object> item in entries)
			{
				Tile tile = new Tile();
				if (item is Dictionary<string, object>)
				{
					try
					{
						tile.x = ToInt(item["x"].ToString());
						tile.y = ToInt(item["y"].ToString());
						tile.type = item["t"].ToString();
						if (item.ContainsKey("r"))
						{
							tile.r = ToInt(item["r"].ToString());
						}
						tiles.Add(tile);
					}
					catch
					{
					}
				}
			}
		}
		return tiles;
	}

	public static string readFile(string path)
	{
		if (path == null)
		{
			return null;
		}
		StringReader stringReader = null;
		string text = null;
		try
		{
			TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
			if (textAsset == null)
			{
				Debug.Log(path + " not found");
				return null;
			}
			stringReader = new StringReader(textAsset.text);
			if (stringReader == null)
			{
				Debug.Log(path + " not found or not readable");
			}
			else
			{
				string line;
				// Lines are joined with no separator, so line breaks are dropped; an asset with no
				// lines leaves the result null.
				for (line = null; (line = stringReader.ReadLine()) != null; text += line)
				{
				}
			}
		}
		catch
		{
			Debug.Log("Cant read file at " + path);
		}
		return text;
	}

	public static void MoveToLayer(Transform root, int layer)
	{
		root.gameObject.layer = layer;
		foreach (Transform item in root)
		{
			MoveToLayer(item, layer);
		}
	}

	public static void DestroyChildren(Transform t)
	{
		if (t != null)
		{
			// Destroy is deferred to the end of the frame, so removing children while enumerating
			// them does not disturb the loop.
			foreach (Transform item in t)
			{
				Object.Destroy(item.gameObject);
			}
		}
	}

	public static void DestroyGameObjects(GameObject[] array)
	{
		foreach (GameObject obj in array)
		{
			Object.Destroy(obj);
		}
	}

	public static void SaveBinary()
	{
		string path = Application.persistentDataPath + Path;
		FileStream fileStream = File.Create(path);
		BinaryWriter binaryWriter = new BinaryWriter(fileStream);
		// BinaryWriter writes the string length-prefixed, which is the form
		// BinaryReader.ReadString in LoadBinary expects.
		binaryWriter.Write("test");
		binaryWriter.Flush();
		fileStream.Close();
	}

	public static void LoadBinary()
	{
		if (File.Exists(Application.persistentDataPath + Path))
		{
			FileStream fileStream = File.Open(Application.persistentDataPath + Path, FileMode.Open);
			BinaryReader binaryReader = new BinaryReader(fileStream);
			string text = binaryReader.ReadString();
			Debug.Log("s:" + text);
			fileStream.Close();
		}
	}

	public static Session GetSession()
	{
		return Session.mInst;
	}
}
