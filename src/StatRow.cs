using UnityEngine;

/// <summary>
/// Shows the current loadout's total for one attribute. Start is public because the shop runs it
/// again after equipping.
/// </summary>
public class StatRow : MonoBehaviour
{
	public AttributeType attributeType;
	public UILabel lblValue;

	public void Start ()
	{
		Session s = Util.GetSession ();
		if (s == null || s.attributeScore == null) {
			return;
		}
		int value = 0;
		switch (attributeType) {
		case AttributeType.DMG:
			value = s.attributeScore.damage;
			break;
		case AttributeType.SPD:
			value = s.attributeScore.speed;
			break;
		case AttributeType.ARM:
			value = s.attributeScore.armor;
			break;
		case AttributeType.HLTH:
			value = s.attributeScore.health;
			break;
		}
		lblValue.text = value.ToString ();
	}
}
