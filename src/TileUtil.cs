/*
 * Builds, once in the static constructor, a shared list of thirteen TileButton entries, each made
 * from a name and a flag. Callers see the entries in this fixed order through the public
 * tileButtons field.
 */
using System.Collections.Generic;

public class TileUtil
{
	public static List<TileButton> tileButtons;

	static TileUtil()
	{
		List<TileButton> list = new List<TileButton>();
		list.Add(new TileButton("Eraser", false));
		list.Add(new TileButton("Palm", true));
		list.Add(new TileButton("Wall", false));
		list.Add(new TileButton("Rock", true));
		list.Add(new TileButton("Bush", true));
		list.Add(new TileButton("Start", false));
		list.Add(new TileButton("Finish", false));
		list.Add(new TileButton("Enemy", false));
		list.Add(new TileButton("Crate", true));
		list.Add(new TileButton("Enemy2", false));
		list.Add(new TileButton("Mantar", false));
		list.Add(new TileButton("Tir", false));
		list.Add(new TileButton("Kont", false));
		tileButtons = list;
	}
}
