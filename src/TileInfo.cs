/*
 * Component on each ground cell linking its Tile coordinates to the obstacle spawned on it.
 */
using UnityEngine;

public class TileInfo : MonoBehaviour {

	public Tile tile;
	public GameObject tileGO;
}
