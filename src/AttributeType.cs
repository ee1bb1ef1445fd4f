/// <summary>
/// The shop prints these names on the attribute bars.
/// </summary>
public enum AttributeType
{
	DMG,
	SPD,
	ARM,
	HLTH
}
