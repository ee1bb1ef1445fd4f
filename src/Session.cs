/*
 * Keeps one game-wide session object that survives scene loads: the first instance registers
 * itself in mInst and later ones destroy themselves. On Awake it builds a fixed catalog of guns,
 * armor and items. It then loads the player's owned levels and equipped slots through SaveUtil and
 * sums the equipped entries' attributes into attributeScore. Equip setters persist each choice at
 * once, and all but the weapon setter recompute the totals. It also plays one named sound at a
 * time and tests positions against a ground rectangle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Session : MonoBehaviour
{
	/// <summary>
	/// Stays null until the first Awake runs.
	/// </summary>
	public static Session mInst;
	private string _selectedCampaign;
	private int _selectedLevel;
	/// <summary>
	/// Corner of the ground rectangle on the X/Z plane; together with sizeX and sizeZ it bounds
	/// insideGround.
	/// </summary>
	public float groundX;
	public float groundZ;
	public float sizeX;
	public float sizeZ;
	/// <summary>
	/// Replaced by a fresh object on each calculateAttributes call, so a reference taken earlier
	/// keeps the old totals.
	/// </summary>
	public AttributeScore attributeScore;
		
	// my -AUDIO
	public List<AudioSource> soundList;
	
	public AudioSource soundMenu;
	public AudioSource soundTrampet;
	
	public AdMobPlugin admob;
	
	private bool _levelSelected;
	private bool _popupMenuOpen;
	private String _selectedShopTab;

	public string buttonName;
	
	public List<Entity> entityList;
	
	/**
	 * user inventory
	 */
	public Dictionary<String, int> playerEntityMap;
	/// <summary>
	/// Plain backing field with no persistence, unlike the equip selections below.
	/// </summary>
	private string _selectedEntityButtonId;
	public string SelectedEntityButtonId{
		get{
			return _selectedEntityButtonId;
		}set{
			_selectedEntityButtonId = value;
		}
	}
	/// <summary>
	/// Public field; assigning it directly skips the save done in SelectedWeapon.
	/// </summary>
	public string selectedWeapon;
	public string SelectedWeapon
	{
		get
		{ 
			return selectedWeapon;
		}
		// Persists, then assigns. It does not recompute attributeScore, so a weapon change needs
		// calculateAttributes afterwards.
		set{
			SaveUtil.saveString(Constants.SELECTED_WEAPON,value);
			selectedWeapon = value;
		}
	}
	
	public string selectedArmor;
	public string SelectedArmor
	{
		
		get
		{ 
			return selectedArmor;
		}
		set{
			SaveUtil.saveString(Constants.SELECTED_ARMOR,value);
			selectedArmor = value;
		
			// Recomputes every total, so all equipped slots are summed again, not just the armor.
			calculateAttributes();
		}
	}
	
	/// <summary>
	/// The four item slots behave like SelectedArmor: save, assign, then recompute.
	/// </summary>
	public string selectedItem1;
	public string SelectedItem1{
		get
		{ 
			return selectedItem1;
		}
		set{
			SaveUtil.saveString(Constants.SELECTED_ITEM1,value);
			selectedItem1 = value;
			calculateAttributes();
		}
	}
	
	public string selectedItem2;
	public string SelectedItem2{
		get
		{ 
			return selectedItem2;
		}
		set{
			SaveUtil.saveString(Constants.SELECTED_ITEM2,value);
			selectedItem2 = value;
					calculateAttributes();
		}
	}
	
	public string selectedItem3;
	public string SelectedItem3{
		get
		{ 
			return selectedItem3;
		}
		set{
			SaveUtil.saveString(Constants.SELECTED_ITEM3,value);
			selectedItem3 = value;
		calculateAttributes();
		}
	}

	public string selectedItem4;
	public string SelectedItem4{
		get
		{ 
			return selectedItem4;
		}
		set{
			SaveUtil.saveString(Constants.SELECTED_ITEM4,value);
			selectedItem4 = value;
		
					calculateAttributes();
		}
	}
	
	
	// Use this for initialization
	void Awake ()
	{
		if (!mInst) {//mInstance = null, this = the current class
			mInst = this;
			DontDestroyOnLoad (	this);//on bring back to the menu from play, it doesn't create a new Instance, but continuous to use this one
            PopupMenuOpen = false;
            // Must run before initPlayerEntities, whose setters call calculateAttributes, which
            // looks ids up in entityList.
            initEntities();
			initPlayerEntities();
        } else {
			//singletone obtained already, new session class created, this is trash so delete
			Destroy (gameObject);
		}
		
		
	
	}

	/// <summary>
	/// Starts the source whose GameObject name equals name after a half-second delay, unless it is
	/// already playing, and stops every other source. If no name matches, all sounds stop.
	/// </summary>
	public void Play(string name){
		foreach (AudioSource soundEntry in soundList) {
			if(soundEntry.name.Equals(name)){
				if(!soundEntry.isPlaying) soundEntry.PlayDelayed(0.5f);
			}else{
				soundEntry.Stop();
			}
		}
	}

	public void Stop(){
		foreach (AudioSource soundEntry in soundList) {
			soundEntry.Stop();
		}
	}

	public string SelectedCampaign {
		get {
			return _selectedCampaign;
		}
		set {
			_selectedCampaign = value;
		}
	}
	public int SelectedLevel {
		get {
			return _selectedLevel;
		}
		set {
			_selectedLevel = value;
		}
	}
	public bool isLevelSelected {
		get {
			return _levelSelected;
		}
		set {
			_levelSelected = value;
		}
	}
	public bool PopupMenuOpen {
		get {
			return _popupMenuOpen;
		}
		set {
			_popupMenuOpen = value;
		}
	}

	public String SelectedShopTab {
		get {
			return _selectedShopTab;
		}
		set {
			_selectedShopTab = value;
		}
	}
	
	
	
	/// <summary>
	/// Linear search returning the first entity with a matching id. It returns null when the list
	/// is missing or nothing matches; a null id matches nothing.
	/// </summary>
	public Entity getEntityById (string id)
	{
		if (this.entityList != null) {
			foreach (Entity entity in entityList) {
				if (entity.id.Equals (id)) {
					return entity;
				}
			}
		}
		return null;
	}
	
	
	
	/// <summary>
	/// Builds the fixed catalog: guns use ids 1 to 5, armor 6 to 9 and items 10 to 14. Ids must
	/// stay unique because getEntityById returns the first match. Id 1 is the default weapon used
	/// by initPlayerEntities and deleteAllItems.
	/// </summary>
	private void initEntities ()
	{
		this.entityList = new List<Entity> ();
		
		//gun
		this.entityList.Add (new Entity (id: "1", price: 10000, name: "Gun", bullet_prefab: "PlaneRocket", type: EntityType.GUN,
		                                iconName: "ikon_tank_gun", title: "tank_gun", attributeList:
		                                                new List<Attribute> () {
				new Attribute (AttributeType.DMG, 1),
				new Attribute (AttributeType.SPD, 1)
		}
                        
		));
		
		
		
		this.entityList.Add (new Entity (id: "2", price: 18000, name: "Tesla-3", bullet_prefab: "TeslaRocket", type: EntityType.GUN,
		                                iconName: "ikon_tesla", title: "tesla_gun", attributeList:
		                                                new List<Attribute> () {
				new Attribute (AttributeType.DMG, 4),
				new Attribute (AttributeType.SPD, 2)
		}
                        
		));
		
		
		this.entityList.Add (new Entity (id: "3", price: 27000, name: "MG-88", bullet_prefab: "MachineRocket", type: EntityType.GUN,
		                                iconName: "ikon_machinegun", title: "machine_gun", attributeList:
		                                                new List<Attribute> () {
				new Attribute (AttributeType.DMG, 3),
				new Attribute (AttributeType.SPD, 7)
		}
                        
		));
		
		
		this.entityList.Add (new Entity (id: "4", price: 30000, name: "Flamer", bullet_prefab: "FlameBullet", type: EntityType.GUN,
		                                iconName: "ikon_flame", title: "flame_gun", attributeList:
		                                                new List<Attribute> () {
				new Attribute (AttributeType.DMG, 6),
				new Attribute (AttributeType.SPD, 3)
		}
                        
		));
		
		
		this.entityList.Add (new Entity (id: "5", price: 37000, name: "Mortar", bullet_prefab: "BombBullet", type: EntityType.GUN,
		                                iconName: "ikon_mortar", title: "mortar_gun", attributeList:
		                                                new List<Attribute> () {
				new Attribute (AttributeType.DMG, 8),
				new Attribute (AttributeType.SPD, 2)
		}
                        
		));
		
		
		//ARMOR
		this.entityList.Add (new Entity (id: "6", price: 10000, name: "A-18", bullet_prefab: null,
                
                                       type: EntityType.ARMOR, iconName: "ikon_arm1", title: "armor_1", attributeList: new List<Attribute> () {
				new Attribute (AttributeType.ARM, 1)
		}));
		
		this.entityList.Add (new Entity (id: "7", price: 15000, name: "ZE-47", bullet_prefab: null,
                
                                       type: EntityType.ARMOR, iconName: "ikon_arm2", title: "armor_2", attributeList: new List<Attribute> () {
				new Attribute (AttributeType.ARM, 3)
		}));
		
		this.entityList.Add (new Entity (id: "8", price: 25000, name: "G-76", bullet_prefab: null,
                
                                       type: EntityType.ARMOR, iconName: "ikon_arm3", title: "armor_3", attributeList: new List<Attribute> () {
				new Attribute (AttributeType.ARM, 5)
		}));
		
		this.entityList.Add (new Entity (id: "9", price: 35000, name: "AZ-40", bullet_prefab: null,
                                       type: EntityType.ARMOR, iconName: "ikon_arm4", title: "armor_4", attributeList: new List<Attribute> () {
				new Attribute (AttributeType.ARM, 7)
		}));
		
		
		/**
                 * ITEMS
                 */
		this.entityList.Add (new Entity (id: "10", price: 30000, name: "Attack Speed", bullet_prefab: null,
                
                                       type: EntityType.ITEM, iconName: "ikon_attck_spd", title: null, attributeList: new List<Attribute> () {
				new Attribute (AttributeType.SPD, 1)
		}));
		// This item, Movement Speed and Invisibility have empty attribute lists, so equipping them
		// adds nothing to attributeScore.
		this.entityList.Add (new Entity (id: "11", price: 25000, name: "Protective Aura", bullet_prefab: null,
                        
                        type: EntityType.ITEM, iconName: "ikon_aura_armor", title: "Aura", attributeList: new List<Attribute> () {
				
		}));
		
		this.entityList.Add (new Entity (id: "12", price: 27000, name: "Health", bullet_prefab: null, type: EntityType.ITEM, iconName: "ikon_hp_up", title: null,attributeList: new List<Attribute>(){new Attribute(AttributeType.HLTH,1)}));
		
		this.entityList.Add (new Entity (id: "13", price: 25000, name: "Movement Speed", bullet_prefab: null,
                                       type: EntityType.ITEM, iconName: "ikon_mov_spd", title: null, attributeList: new List<Attribute> ()));
		
		this.entityList.Add (new Entity (id: "14", price: 30000, name: "Invisibility", bullet_prefab: null,
                                       type: EntityType.ITEM, iconName: "ikon_invisible", title: null, attributeList: new List<Attribute> ()));
		
		
		
	}
	
	/// <summary>
	/// Returns true when either size is below 1, treating the ground as unbounded. Otherwise bounds
	/// are strict: with groundX 0 and sizeX 10, x 5 is inside but x 0 and x 10 are outside. Y is
	/// ignored.
	/// </summary>
	public bool insideGround (Vector3 pos)
	{
		if (sizeX < 1 || sizeZ < 1) {
			return true;
		}
		if (pos.x > groundX && pos.x < (groundX + sizeX) && pos.z > groundZ && pos.z < (groundZ + sizeZ)) {
			return true;
		}
		Debug.Log ("pos:" + pos + " not inside.");
		return false;
	}
	

	/// <summary>
	/// Returns the owned level for id, or 0 when the id is absent. A null map or null id throws
	/// inside the try and also yields 0.
	/// </summary>
	public int getItemLevel (string id)
	{
		int level = 0;
		try {
			playerEntityMap.TryGetValue (id, out level);
		} catch {
			
		}
		return level;
	}

	/// <summary>
	/// Adds one entity's attributes to attributeScore; unknown or null ids add nothing.
	/// </summary>
	private void findAttributeValues(string id){
		Entity entity = getEntityById (id);
		if(entity != null){
			int level = getItemLevel(id);
			// The bonus is one less than the owned level, floored at zero. Tesla-3 (DMG 4, SPD 2)
			// at level 3 adds 6 damage and 4 speed, while levels 0 and 1 add only the base values.
			level = level > 0 ? level-1 : level;
			foreach (Attribute attr in entity.attributeList) {
				switch (attr.type){
				case AttributeType.ARM:
					attributeScore.armor += attr.value+level;
					break;
				case AttributeType.DMG:
					attributeScore.damage += attr.value+level;
					break;
				case AttributeType.HLTH:
					attributeScore.health += attr.value+level;
					break;
				case AttributeType.SPD:
					attributeScore.speed += attr.value+level;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sets or overwrites the level for key and writes the whole map back; does nothing while the
	/// map is null.
	/// </summary>
	public void saveEntity(String key, int value)
	{
			if (this.playerEntityMap != null) {
				this.playerEntityMap[key] = value;
				SaveUtil.saveEntityMap(this.playerEntityMap);
			}
	}
	
	/// <summary>
	/// Resets ownership to the default gun, id 1, at level 1, and persists it. Equipped slots are
	/// left unchanged.
	/// </summary>
	public void deleteAllItems(){
		if (this.playerEntityMap != null) {
			playerEntityMap.Clear();
			playerEntityMap.Add("1", 1);
			SaveUtil.saveEntityMap(this.playerEntityMap);
		}
	}
	
	
	
	/// <summary>
	/// Starts from a new score and sums slots in a fixed order; an id equipped in two item slots is
	/// counted twice.
	/// </summary>
	public void calculateAttributes()
	{
		attributeScore = new AttributeScore();
		findAttributeValues (SelectedWeapon);
		
		findAttributeValues (SelectedArmor);
		
		
		findAttributeValues (SelectedItem1);
		findAttributeValues (SelectedItem2);
		findAttributeValues (SelectedItem3);
		findAttributeValues (SelectedItem4);
	}
	
	
	
	
	/// <summary>
	/// Returns a new list in catalog order; it needs initEntities to have run.
	/// </summary>
	public List<Entity> getEntitiesByType (EntityType type)
	{
		List<Entity> returnList = new List<Entity> ();
		foreach (Entity entity in this.entityList) {
			if (type == entity.type) {
				returnList.Add (entity);
			}
		}
		
		return returnList;
	}
	
	private void initPlayerEntities ()
	{
		
		// Map of entity id to owned level.
		this.playerEntityMap = SaveUtil.getEntityMap ();
		
		// Going through the setters writes each loaded value straight back to storage and
		// recomputes totals after each armor or item assignment.
		this.SelectedWeapon = SaveUtil.getString(Constants.SELECTED_WEAPON);
		this.SelectedArmor = SaveUtil.getString(Constants.SELECTED_ARMOR);
		this.SelectedItem1 = SaveUtil.getString(Constants.SELECTED_ITEM1);
		this.SelectedItem2 = SaveUtil.getString(Constants.SELECTED_ITEM2);
		this.SelectedItem3 = SaveUtil.getString(Constants.SELECTED_ITEM3);
		this.SelectedItem4 = SaveUtil.getString(Constants.SELECTED_ITEM4);
		
		//player must have something equipped
		if (String.IsNullOrEmpty (this.SelectedWeapon)) {
			this.SelectedWeapon = "1";
		}
		// Needed because the weapon setter does not recompute; this pass includes the weapon.
		calculateAttributes ();
		
	}
	
	/// <summary>
	/// Replaces the map from storage without recomputing attributeScore, so changed levels only
	/// count after calculateAttributes.
	/// </summary>
	public void reloadEntityMap ()
	{
		this.playerEntityMap = SaveUtil.getEntityMap ();
		
	}
	
}
