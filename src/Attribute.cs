/// <summary>
/// One attribute of an entity and its base value. It stays in the global namespace, where it wins
/// over System.Attribute.
/// </summary>
public class Attribute
{
	public AttributeType type;
	public int value;

	public Attribute (AttributeType type, int value)
	{
		this.type = type;
		this.value = value;
	}
}
