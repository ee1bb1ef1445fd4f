/*
 * Handles the NGUI menu and shop buttons. Picking a level marks the session, disables the menu's
 * colliders and loads the single-player scene asynchronously while OnGUI draws progress. Buying
 * and equipping go through Yes/No and OK popups that switch off the colliders outside the popup
 * until OK, Yes or No turns them back on. Equipping writes the chosen id to the session and
 * restarts the tank and stat views so they rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIController : MonoBehaviour
{
	public List<LevelGui> levelGuiList;
	public List<StatRow> statRowList; 
	public List<LoadShopAction> shopActionList;	
	public TankController tankController;
	public GameObject attributePrefab;
	public Transform centerTransform;
	public GameObject popupOKprefab;
	public GameObject popupYesNoprefab;
	public GameObject loadingPanel;

	private Rect rectHalf = new Rect(0f,0f,100f,50f);
	private  AsyncOperation async = null; // When assigned, load is in progress.	
			
	// Use this for initialization
	public void Start () {
		if(loadingPanel != null){
			NGUITools.SetActive(loadingPanel.gameObject, false);
		}
		Session s = Util.GetSession();
		if(s!=null){
			// Clearing the flag lets LoadLevelClick accept a level pick again after this scene
			// loads.
			s.isLevelSelected = false;
		}
	}
	
	void OnGUI () {
		if(async != null)	{
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
   			// N0 rounds to a whole number: progress 0.456 shows as 46%.
   			GUI.Label (rectHalf,string.Format("{0:N0}%", async.progress*100f));
		}
	}	
	
	public void LoadLevelClick(string levelName){
		Session s = Util.GetSession();
		// LoadLevel sets isLevelSelected, so repeat clicks are ignored until Start clears it; with
		// no session nothing loads.
		if(s!=null && !s.isLevelSelected && !string.IsNullOrEmpty(levelName)){
			LoadLevel(levelName);
		}
	}

	public void LoadLevel(string levelName){
		
		// With null as the exception no tag matches, so all child colliders are disabled.
		ActivateAllExcept(false,null);
		NGUITools.SetActive(loadingPanel.gameObject, true);
		
		// The level number travels only through the session; the scene loaded is always
		// single-player.
		int level = Util.ToInt(levelName); 
		Session s = Util.GetSession();
		if(s!=null){
			s.SelectedLevel = level;
			s.isLevelSelected = true;
		}		
					
		StartCoroutine(LoadALevel("single-player"));		
	}
	
	IEnumerator LoadALevel(string levelName){
		// Storing the operation makes OnGUI start drawing progress; the yield keeps the coroutine
		// alive until loading finishes.
		async = Application.LoadLevelAsync(levelName);
		
		yield return async;
	}
	
	public void ActivateAllExcept(bool activate,string _except){
		Collider[] _colliders = this.gameObject.GetComponentsInChildren<Collider>();
		foreach(Collider _col in _colliders){
			if(_col.gameObject.tag != _except)
				_col.enabled = activate;
		}
	}
	
	public void OnFinished(UITweener tween)
	{ 
	}
	
	public GameObject panelBottom;
	public GameObject btnBack;
	public GameObject btnResume;
	
	public void btnBackClick(){
		// The flag is read before it is flipped: if the game is running, btnBack is hidden, the
		// panel tween plays forward and the game pauses; a second click reverses all three.
		bool _isGamePaused  = SinglePlayer.IsGamePaused();
		btnBack.SetActive(_isGamePaused);
		
		TweenPosition tweenPosition = panelBottom.GetComponent<TweenPosition>();
		tweenPosition.enabled = true;

		tweenPosition.onFinished = OnFinished;
		tweenPosition.Play(!_isGamePaused);
		
		SinglePlayer.SetGamePause(!_isGamePaused);
	}

	public void btnMainMenuClick(){
		Application.LoadLevelAsync("main-menu-ngui");
	}
	
	public void btnNextClick(){
	}
	
	public void btnOptionsClick(){
	}
	
	public void btnDoneClick(){
	}
	
	public void btnPlayClick(){	
		Debug.Log("btn play click");
	}

	public void btnQuitYesClick(){
		Debug.Log("btnQuitYesClick");
		Application.Quit();
	}	

	public void btnGarrageClick(){
	}
	
	public void btnMainBackClick(){
		Debug.Log("btnMainBackClick");
		
		// Yes routes to btnQuitYesClick and No to btnShopNoClick; the param must be non-empty
		// because ShowPopupYesNo ignores an empty one.
		ShowPopupYesNo("back",Localization.Localize("Quit clicked"),"btnQuitYesClick","btnShopNoClick");		
	}
	
	public ShopTab shopTabWeapon;
	public ShopTab shopTabArmor;
	public ShopTab shopTabItem;
	
	public void reloadShopTabs(string shopName){
		switch(shopName){
			case "weapon":btnShopWeaponClick();
				break;
			case "armor":btnShopArmorClick();
				break;
			case "item":btnShopItemClick();
				break;
			
		}
	}
	
	public void btnShopWeaponClick(){
		shopTabWeapon.showTab();
		shopTabArmor.hideTab();
		shopTabItem.hideTab();
	}
	public void btnShopArmorClick(){
		shopTabWeapon.hideTab();
		shopTabArmor.showTab();
		shopTabItem.hideTab();
	}
	public void btnShopItemClick(){
		shopTabWeapon.hideTab();
		shopTabArmor.hideTab();
		shopTabItem.showTab();
	}
	
	/// <summary>
	/// param is the entity id. A level above zero picks the upgrade text, formatted with the name
	/// as {0} and the price as {1}; null action names keep the actions set on the popup prefab.
	/// </summary>
	public void btnShopBuyClick(string param){
		Session s = Util.GetSession();
		Entity _entity = s.getEntityById(param);
		int _itemLevel = s.getItemLevel(_entity.id);
		int _price = Util.CalculatePrice(_itemLevel, _entity.price);
		
		string _loc = Localization.Localize(_itemLevel>0 ? "Do you want to upgrade":"Do you want to buy");
		string _message = string.Format(_loc,_entity.name,_price);
		
		ShowPopupYesNo(param,_message,null,null);
 	}
	
	public void btnShopYesClick(string param){

		Util.HidePopups();

		Session s = Util.GetSession();
		Entity _entity = s.getEntityById(param);
		int _itemLevel = s.getItemLevel(_entity.id);
		int _price = Util.CalculatePrice(_itemLevel, _entity.price);
		int _golds = SaveUtil.GetGolds();
		Debug.Log("name:" +_entity.name+",itemLevel:" +_itemLevel+",price:" +_price);
		if(_itemLevel<Constants.MAX_ENTITY_LEVEL){
			if(_golds>=_price){
				Debug.Log("Satin alma islemi yapildi");
				
				ActivateAllExcept(true, Constants.Popup);
				
				// Example: 300 gold and a price of 120 leave 180 saved, and the item level goes
				// from 1 to 2.
				_golds-=_price;
				SaveUtil.SetGolds(_golds);
				_itemLevel++;
				s.saveEntity(_entity.id,_itemLevel);			
				Util.SetGoldLabels(_golds.ToString());
				
				// Refreshes only the row whose action parameter starts with this id before the
				// comma, recomputing its price for the new level and rebuilding its attribute
				// bars.
				GameObject[] shopRows = GameObject.FindGameObjectsWithTag("ShopRow");
				foreach( GameObject shopRowObject in shopRows)
				{
			  		ShopRow shopRow = shopRowObject.GetComponent<ShopRow>();
			  		if(shopRow!=null){
						string[] result = shopRow.btnRowAction.parameter.Split(',');
						if(result[0].Equals(_entity.id)){
							shopRow.iconBuyUpgrade.spriteName = "yukari_ok";	
							_price = Util.CalculatePrice(_itemLevel,_entity.price);
							shopRow.lblPrice.text = _price.ToString();
							Util.DestroyChildren(shopRow.attributes);
							foreach (Attribute attribute in _entity.attributeList) {
								GameObject attInstance = (GameObject)Instantiate(attributePrefab, Vector3.zero ,Quaternion.identity);	
								attInstance.transform.parent = shopRow.attributes;
								attInstance.transform.localScale = new Vector3(1f,1f,1f);
								AttributeController attComponent = attInstance.GetComponent<AttributeController>();
								if(attComponent != null){
									attComponent.label.text = string.Empty + attribute.type;
									int availableLevel = attribute.value+_itemLevel;
									// Bar width scales the prefab's x by attribute value plus item
									// level: value 2 at level 3 makes it five times wider.
									attComponent.sprite.transform.localScale =  new Vector3(attComponent.sprite.transform.localScale.x*availableLevel,attComponent.sprite.transform.localScale.y,1f);
								}else{
									Debug.Log(attComponent + " is null");
								}
							}
							shopRow.table.repositionNow = true;
							shopRow.table.sorted = false;
		     				shopRow.table.Reposition();
		     				
		     				break;
						}
					}
				}
			}else{
				ShowPopupOK("You have no money");
			}
		}else{
			ShowPopupOK("You cant upgrade more");
		}
	}
	
	public GameObject loadingScreen;
	public void ShowPopupYesNo(string param, string message, string yesActionName,string noActionName){
		// An empty param shows nothing, so callers must pass an id or another non-empty tag.
		if(!string.IsNullOrEmpty(param)){
			
			// Hiding old popups first keeps one on screen; the rest of the UI loses its colliders
			// until a button handler turns them back on.
			Util.HidePopups();
			
			ActivateAllExcept(false,Constants.Popup);
			
			GameObject popupInstance = (GameObject)Instantiate(popupYesNoprefab, Constants.zVector2, Quaternion.identity);
			popupInstance.transform.parent = centerTransform;
			popupInstance.transform.localScale = Vector3.one;
			popupInstance.transform.localPosition = Constants.zVector2;	
			PopopYesNo popupController = popupInstance.GetComponent<PopopYesNo>();
			popupController.yesAction.parameter = param;
			popupController.noAction.parameter = param;
			if(!string.IsNullOrEmpty(yesActionName)){
				popupController.yesAction.actionName = yesActionName;	
			}
			if(!string.IsNullOrEmpty(noActionName)){
				popupController.noAction.actionName = noActionName;	
			}
			popupController.message = message;
			popupController.lblMessage.text = message;	
		}			                          			
	}
	
	public void ShowPopupOK(string key){
		ActivateAllExcept(false,Constants.Popup);
		GameObject popupInstance = (GameObject)Instantiate(popupOKprefab, Constants.zVector2, Quaternion.identity);
		popupInstance.transform.parent = centerTransform;
		popupInstance.transform.localScale = Vector3.one;
		popupInstance.transform.localPosition = Constants.zVector2;	
		PopopYesNo popupController = popupInstance.GetComponent<PopopYesNo>();
		string message = Localization.Localize(key);
		popupController.lblMessage.text = message;		
	}
	
	/// <summary>
	/// OK and No close the same way: drop popups, then re-enable every collider not tagged as
	/// popup.
	/// </summary>
	public void btnOKClick(){
		Util.HidePopups();
		ActivateAllExcept(true,Constants.Popup);
	}
	
	public void btnShopNoClick(string param){
		Util.HidePopups();
		ActivateAllExcept(true,Constants.Popup);
	}	
	
	public void btnShopRowClick(string param){			
		if(!string.IsNullOrEmpty(param)){
			// param has the form id,EntityType; anything without exactly two parts is ignored, and
			// Enum.Parse throws on an unknown type name.
			string[] result = param.Split(',');
			if(result!=null && result.Length == 2){
				string _id = result[0];
				EntityType _entityType = (EntityType)Enum.Parse(typeof(EntityType), result[1]); // construc form string
				Session s = Util.GetSession();
				if(s!=null){
					Entity _entity = s.getEntityById(_id);
					int _itemLevel = s.getItemLevel(_entity.id);
					// Only owned items, with a level above zero, can be equipped.
					if(_itemLevel > 0){
						Debug.Log("s.SelectedEntityButtonId:" + s.SelectedEntityButtonId);
						// The slot is the one named by SelectedEntityButtonId, and the entity must
						// be of that slot's type. Item slots also refuse an id held by another
						// item slot: with an item in slot 2, picking it for slot 1 leaves slot 1
						// unchanged.
						switch (s.SelectedEntityButtonId) {
							case Constants.SELECTED_WEAPON : if(_entityType==EntityType.WEAPON){s.SelectedWeapon = _id;}
								break;
							case Constants.SELECTED_ARMOR : if(_entityType==EntityType.ARMOR){s.SelectedArmor = _id;}
								break;
							case Constants.SELECTED_ITEM1 : if(_entityType==EntityType.ITEM && !s.SelectedItem2.Equals(_id) && !s.SelectedItem3.Equals(_id) && !s.SelectedItem4.Equals(_id) ){s.SelectedItem1 = _id;}
								break;
							case Constants.SELECTED_ITEM2 : if(_entityType==EntityType.ITEM && !s.SelectedItem1.Equals(_id) && !s.SelectedItem3.Equals(_id) && !s.SelectedItem4.Equals(_id) ){s.SelectedItem2 = _id;}
								break;
							case Constants.SELECTED_ITEM3 : if(_entityType==EntityType.ITEM && !s.SelectedItem1.Equals(_id) && !s.SelectedItem2.Equals(_id) && !s.SelectedItem4.Equals(_id) ){s.SelectedItem3 = _id;}
								break;
							case Constants.SELECTED_ITEM4 : if(_entityType==EntityType.ITEM && !s.SelectedItem1.Equals(_id) && !s.SelectedItem2.Equals(_id) && !s.SelectedItem3.Equals(_id) ){s.SelectedItem4 = _id;}
								break;
	      				}
	      				// Calling Start again on the tank, shop actions and stat rows makes them
	      				// rebuild from the new selection.
	      				if(tankController!=null){
	      					tankController.Start();
	      				}
	      				if(shopActionList !=null){
	      					foreach (LoadShopAction loadShopAction in shopActionList) {
	      						loadShopAction.Start();
	      					}
	      				}
	      				if (statRowList != null) {
	      					foreach (StatRow statRow in statRowList) {
	      						statRow.Start();
	      					}
						}
	      				// GoBack runs for any owned item, even when the slot checks left the
	      				// selection unchanged.
	      				UIWindow.GoBack();
					}else{
						ShowPopupOK("You dont have this item");
					}
				}
			}
		}
	}	
}
