/*
 * At start, shows the icon of the entity whose id is saved under entityButtonId; on click, stores
 * the tab and button in the session, reloads its entity map and has NGUIController reload the shop
 * tabs.
 */
using UnityEngine;

public class LoadShopAction : MonoBehaviour {
	
	public UISprite sprite;
	
	public string entityButtonId;
	
	public string shopName;
	
	void OnClick() {
		Session session = Util.GetSession();
		if (session != null) {
			session.SelectedShopTab = shopName;
			session.SelectedEntityButtonId = entityButtonId;
			session.reloadEntityMap();	
		}
		
		GameObject rootObject = GameObject.FindGameObjectWithTag(Constants.NGUIController);
		if (rootObject) {
			NGUIController script = rootObject.GetComponent<NGUIController>();
			if (script != null) {
				script.reloadShopTabs(shopName);
			}
		}
	}
	
	public void Start () 
	{
		Session session = Util.GetSession();
		if (session != null) {
			
			string entityId = SaveUtil.getString(entityButtonId);
			 
	 		foreach (Entity entity in session.entityList) {		
				// The first id match wins; if none matches, the sprite keeps its current name.
				if (entity.id.Equals(entityId)) {          
		            sprite.spriteName = entity.iconName;
		            sprite.MakePixelPerfect();	
					break;
				}
			}
		}
	}
	
}
