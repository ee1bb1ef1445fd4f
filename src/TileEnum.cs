/*
 * Holds one shared static instance named PalmTree and no data.
 */
using UnityEngine;

public class TileEnum
	{
		
		public static TileEnum PalmTree = new TileEnum();
	}
