/*
 * Plain data holder pairing a talent title with its code.
 */
using UnityEngine;

public class Talent {
	public string title;
	public string code;
}
