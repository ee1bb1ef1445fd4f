/*
 * A level cell holding grid coordinates, a prefab type name and an optional rotation, which
 * converts to a dictionary with short keys.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class Tile
{

	public int x;
	public int y;
	public string type;
    public int r = -1; //rotation

	public Tile ()
	{
	}

	public Dictionary<string, object> ToDictionary ()
	{
		Dictionary<string, object> result = new Dictionary<string, object> ();
		result.Add ("x", x);
		result.Add ("y", y);
		result.Add ("t", type);
        // A rotation of -1 means none was set, so "r" is left out and placement picks one.
        if (r > -1)
        {
            result.Add("r", r);
        }

		return result;
	}
}
