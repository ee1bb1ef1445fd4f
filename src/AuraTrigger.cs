using UnityEngine;

/// <summary>
/// The protective aura around a tank; its wearer's own bullets pass through it.
/// </summary>
public class AuraTrigger : MonoBehaviour
{
	public GameObject initiatorGO;
}
