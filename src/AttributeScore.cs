/// <summary>
/// The equipped loadout's attributes added up.
/// </summary>
public class AttributeScore
{
	public int armor;
	public int damage;
	public int health;
	public int speed;
}
