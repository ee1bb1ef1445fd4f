/*
 * Component holding a numeric value with its code, title, description and Stat.
 */
using UnityEngine;

public class Property : MonoBehaviour {

	public float value;
	public string code;
	public string title;
	public string desc;
	public Stat stat;
}
