using UnityEngine;

/// <summary>
/// A shop window listing every entity of one type, one ShopRow each, with its price at the owned
/// level and its attribute bars.
/// </summary>
public class ShopTab : MonoBehaviour
{
	public EntityType entityType;
	public GameObject shopRowPrefab;
	public GameObject attributePrefab;
	public UITable table;

	public void showTab ()
	{
		UIWindow.Show (GetComponent<UIPanel> ());
		Util.DestroyChildren (table.transform);
		Session s = Util.GetSession ();
		if (s == null) {
			return;
		}
		foreach (Entity entity in s.getEntitiesByType (entityType)) {
			int itemLevel = s.getItemLevel (entity.id);
			GameObject rowInstance = (GameObject)Instantiate (shopRowPrefab, Vector3.zero, Quaternion.identity);
			// Named after the entity, so that each row's buttons can be told apart.
			rowInstance.name = entity.name;
			rowInstance.transform.parent = table.transform;
			rowInstance.transform.localScale = Vector3.one;
			ShopRow shopRow = rowInstance.GetComponent<ShopRow> ();
			shopRow.titleLabel.text = entity.name;
			shopRow.iconSprite.spriteName = entity.iconName;
			shopRow.lblPrice.text = Util.CalculatePrice (itemLevel, entity.price).ToString ();
			if (itemLevel > 0) {
				shopRow.iconBuyUpgrade.spriteName = "yukari_ok";
			}
			shopRow.btnRowAction.actionName = "btnShopRowClick";
			shopRow.btnRowAction.parameter = entity.id + "," + entity.type;
			shopRow.btnBuyAction.actionName = "btnShopBuyClick";
			shopRow.btnBuyAction.parameter = entity.id;
			foreach (Attribute attribute in entity.attributeList) {
				GameObject attInstance = (GameObject)Instantiate (attributePrefab, Vector3.zero, Quaternion.identity);
				attInstance.transform.parent = shopRow.attributes;
				attInstance.transform.localScale = Vector3.one;
				AttributeController attComponent = attInstance.GetComponent<AttributeController> ();
				attComponent.label.text = string.Empty + attribute.type;
				// The bar grows with the attribute value plus the owned level.
				Vector3 scale = attComponent.sprite.transform.localScale;
				attComponent.sprite.transform.localScale = new Vector3 (scale.x * (attribute.value + itemLevel), scale.y, 1f);
			}
			shopRow.table.Reposition ();
		}
		table.Reposition ();
	}

	public void hideTab ()
	{
		NGUITools.SetActive (gameObject, false);
	}
}
