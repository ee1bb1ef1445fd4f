/*
 * Pairs a tile type name with whether its placement gets a random 90-degree rotation.
 */
using UnityEngine;

public class TileButton {

	public string type;
	public bool randomPos;

	public TileButton (string type, bool randomPos) {
		this.type = type;
		this.randomPos = randomPos;
	}
}
