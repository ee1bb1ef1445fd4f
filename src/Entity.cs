using System.Collections.Generic;

/// <summary>
/// One shop entry: a gun, armour or item with its price, icon and attributes. bulletName names the
/// prefab under Bullets and prefabName the one under Weapons, Armors or Items; an entry without a
/// title has no prefab.
/// </summary>
public class Entity
{
	public string id;
	public int price;
	public string name;
	public string bulletName;
	public EntityType type;
	public string iconName;
	public string title;
	public string prefabName;
	public List<Attribute> attributeList;

	public Entity (string id, int price, string name, string bullet_prefab, EntityType type, string iconName, string title, List<Attribute> attributeList)
	{
		this.id = id;
		this.price = price;
		this.name = name;
		this.bulletName = bullet_prefab;
		this.type = type;
		this.iconName = iconName;
		this.title = title;
		this.prefabName = title;
		this.attributeList = attributeList;
	}
}
