/*
 * Builds every scene and prefab of the game in code and registers each with Engine under a name,
 * so loading that name runs the matching builder. Register must run first, because RegisterPrefabs
 * fills the static asset fields that the menu and shop builders later hand to their scripts. The
 * helpers stack: Obj makes a named, tagged object under a parent, and Solid, Label, Sprite,
 * Clickable, Button, Window and WindowButton each add a component on top of it. Each scene builder
 * then fills the scripts' fields by hand with the child objects it creates, and the play and
 * editor scenes share Camera and Grounds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part: the scenes and prefabs that the editor would hold, built in code and wired as
/// the inspector would. Missing art is a blank placeholder: an object with a collider and a renderer.
/// </summary>
public static class Scenes
{
	/// <summary>The screen point (400, 240) looks straight down at the ground's centre, 40 pixels a unit.</summary>
	public const float CameraHeight = 14.4853f;

	/// <summary>
	/// Each name here becomes a prefab registered as "Weapons/" plus the name; BasicEnemy's
	/// weaponName "enemy_gun" must match one of them.
	/// </summary>
	static readonly string[] Weapons = { "tank_gun", "tesla_gun", "machine_gun", "flame_gun", "mortar_gun", "enemy_gun" };
	/// <summary>
	/// Registered as "Bullets/" plus the name; BasicEnemy's bulletName "PlaneRocket" must match one
	/// of them.
	/// </summary>
	static readonly string[] Bullets = { "PlaneRocket", "TeslaRocket", "MachineRocket", "FlameBullet", "BombBullet" };
	/// <summary>
	/// Registered under the bare name as 1 by 1.5 by 1 solid blocks.
	/// </summary>
	static readonly string[] Blanks = { "Palm", "Wall", "Rock", "Bush", "Mantar", "Kont", "Start", "Enemy", "Enemy2" };
	/// <summary>The UI roots stand here, out of every world ray, as NGUI's own UI space does.</summary>
	static readonly Vector3 UiSpace = new Vector3(0f, 1000f, 0f);
	/// <summary>
	/// Filled by RegisterPrefabs and null until it runs; MainMenu and ShopTab pass them on to
	/// NGUIController and ShopTab.
	/// </summary>
	static GameObject popupYesNo, popupOK, attribute, shopRow;

	/// <summary>
	/// Program.Main calls this before the first scene loads.
	/// </summary>
	public static void Register()
	{
		// Comes first, since the scene builders read the popup, attribute and shop row fields it
		// sets.
		RegisterPrefabs();
		Engine.RegisterScene("main-menu-ngui", MainMenu);
		// Both single-player names build the same scene.
		Engine.RegisterScene("single-player", SinglePlayerScene);
		Engine.RegisterScene("single-player-ngui", SinglePlayerScene);
		Engine.RegisterScene("level-editor", LevelEditorScene);
	}

	/// <summary>
	/// A child with layer 0 takes its parent's layer, so everything under a UI root lands on the
	/// NGUI layer. A nonzero layer always wins; for example, a radar built with layer 8 under a
	/// tank stays on layer 8.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", int layer = 0)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		// Because 0 means inherit, this helper can never put a child on layer 0 under a parent on
		// another layer.
		go.layer = parent != null && layer == 0 ? parent.layer : layer;
		if (parent != null) {
			go.transform.parent = parent.transform;
			// Reset only when parented, so each child starts at its parent's origin; callers move
			// it afterwards if needed.
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	static GameObject Solid(string name, Vector3 size, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		// Renderer and collider get the same size, so what is drawn and what rays hit match.
		go.AddComponent<Renderer>().size = size;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(GameObject parent, string name, string spriteName)
	{
		UISprite sprite = Obj(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// The collider is what makes it clickable: Program's click command rejects an object without
	/// an enabled collider.
	/// </summary>
	static GameObject Clickable(GameObject parent, string name, string tag = "Untagged")
	{
		GameObject go = Obj(name, parent, tag);
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>
	/// Buttons built with no actionName get a ButtonAction whose actionName stays null.
	/// </summary>
	static ButtonAction Button(GameObject parent, string name, string actionName = null, string parameter = null, string tag = "Untagged")
	{
		ButtonAction action = Clickable(parent, name, tag).AddComponent<ButtonAction>();
		action.actionName = actionName;
		action.parameter = parameter;
		return action;
	}

	static UIPanel Window(GameObject parent, string name)
	{
		GameObject go = Obj(name, parent);
		// Windows start inactive, so a panel stays hidden until a WindowButton or script shows it.
		go.SetActive(false);
		return go.AddComponent<UIPanel>();
	}

	static WindowAction WindowButton(GameObject parent, string name, UIPanel panel, WindowAction.WindowState state = WindowAction.WindowState.SHOW)
	{
		WindowAction action = Clickable(parent, name).AddComponent<WindowAction>();
		action.showPanel = panel;
		action.state = state;
		return action;
	}

	/// <summary>
	/// Tweens are added disabled so none of them plays when the scene starts; the owning script
	/// enables them.
	/// </summary>
	static T Tween<T>(GameObject go) where T : UITweener, new()
	{
		T tween = go.AddComponent<T>();
		tween.enabled = false;
		return tween;
	}

	static void Camera()
	{
		GameObject go = Obj("Main Camera", null, "MainCamera");
		// With a 45 degree vertical field of view, half the view is 22.5 degrees, and tan 22.5 is
		// about 0.41421.
		go.AddComponent<Camera>().fieldOfView = 45f;
		// 240 pixels of half screen at 40 pixels a unit is 6 units, and 6 / 0.41421 gives the
		// height 14.4853.
		go.transform.position = new Vector3(0f, CameraHeight, 0f);
		// A 90 degree turn about x points the camera straight down the y axis.
		go.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
	}

	static GameObject[] Grounds()
	{
		GameObject island = Obj("Island");
		GameObject parking = Obj("Parking Lot");
		// The order matters: callers read index 0 and 2 as the island and parking parents, 1 and 3
		// as their grounds (16 by 12 and 14 by 10 units).
		return new[] { island, Ground(island, new Vector3(16f, 0.1f, 12f)), parking, Ground(parking, new Vector3(14f, 0.1f, 10f)) };
	}

	/// <summary>The scripts size their grid from the ground's renderer; it takes no raycasts.</summary>
	static GameObject Ground(GameObject parent, Vector3 size)
	{
		GameObject go = Visual("Ground", parent);
		go.renderer.size = size;
		return go;
	}

	/// <summary>A renderer only: it takes no raycasts.</summary>
	static GameObject Visual(string name, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Renderer>();
		return go;
	}

	static void RegisterPrefabs()
	{
		Engine.RegisterPrefab("Tile", () => {
			GameObject go = Solid("Tile", new Vector3(1f, 0.1f, 1f));
			// Solid puts it on layer 0 since it has no parent, so the tile's layer is set to 8
			// afterwards.
			go.layer = 8;
			go.AddComponent<TileInfo>();
			return go;
		});
		foreach (string name in Blanks) {
			// The lambda captures the loop's name, so each block is built with the name it was
			// registered under.
			Engine.RegisterPrefab(name, () => Solid(name, new Vector3(1f, 1.5f, 1f)));
		}
		Engine.RegisterPrefab("Sphere", () => {
			GameObject go = Solid("Sphere", new Vector3(0.5f, 0.5f, 0.5f));
			go.AddComponent<Rigidbody>();
			return go;
		});
		// Debris takes no raycasts, so it never hides the player from an enemy.
		GameObject explosion = Engine.Asset(() => Visual("Explosion"));
		// Built with a renderer only, like the explosion, so it takes no raycasts either.
		Engine.RegisterPrefab("Crate Explotion", () => Visual("Crate Explotion"));
		foreach (string name in Bullets) {
			// Every bullet is a trigger with no gravity, tagged Bullet, and every one points at
			// the one shared explosion object above.
			Engine.RegisterPrefab("Bullets/" + name, () => {
				GameObject go = Solid(name, new Vector3(0.2f, 0.2f, 0.2f));
				go.tag = "Bullet";
				go.collider.isTrigger = true;
				go.AddComponent<Rigidbody>().useGravity = false;
				go.AddComponent<BaseBullet>();
				// All bullet prefabs share this single explosion transform.
				go.AddComponent<BulletCollision>().explosionPrefab = explosion.transform;
				return go;
			});
		}
		foreach (string name in Weapons) {
			Engine.RegisterPrefab("Weapons/" + name, () => {
				GameObject go = Obj(name);
				go.AddComponent<Renderer>();
				WeaponController weapon = go.AddComponent<WeaponController>();
				// The spawn point is a child 0.8 units along the weapon's local z, where shots
				// start.
				weapon.attackSpawn = Obj("Spawn", go).transform;
				weapon.attackSpawn.localPosition = new Vector3(0f, 0f, 0.8f);
				weapon.audioFire = go.AddComponent<AudioSource>();
				return go;
			});
		}
		for (int i = 1; i <= 4; i++) {
			// Declared inside the loop body so each builder keeps its own name; a lambda that read
			// i would see 5 once the loop had ended.
			string name = "armor_" + i;
			Engine.RegisterPrefab("Armors/" + name, () => {
				GameObject go = Obj(name);
				go.AddComponent<Renderer>();
				return go;
			});
		}
		Engine.RegisterPrefab("Items/Aura", () => {
			GameObject go = Obj("Aura");
			// A 2 by 1 by 2 trigger, wider than the tank it is put on.
			go.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 2f);
			go.collider.isTrigger = true;
			go.AddComponent<AuraTrigger>();
			return go;
		});
		Engine.RegisterPrefab("Crate", () => {
			GameObject go = Obj("Crate");
			go.AddComponent<BoxCollider>();
			CrateCollision crate = go.AddComponent<CrateCollision>();
			// The box can be seen but takes no raycasts; the root's collider is the crate's hit
			// shape.
			crate.box = Visual("Box", go).transform;
			crate.plane = Obj("Plane", go).transform;
			return go;
		});
		Engine.RegisterPrefab("Heart", () => {
			GameObject go = Solid("Heart", new Vector3(0.5f, 0.5f, 0.5f));
			go.collider.isTrigger = true;
			AudioSource source = go.AddComponent<AudioSource>();
			// A clip is set so that HeartCollision's source has one to play.
			source.clip = new AudioClip();
			go.AddComponent<HeartCollision>().source = source;
			return go;
		});
		Engine.RegisterPrefab("Finish", () => {
			GameObject go = Obj("Finish");
			go.AddComponent<BoxCollider>().isTrigger = true;
			go.AddComponent<FinalPosition>();
			Obj("Flag", go).AddComponent<Renderer>();
			return go;
		});
		Engine.RegisterPrefab("Tir", () => {
			GameObject go = Solid("Tir", Vector3.one);
			go.AddComponent<Health>();
			TurretEnemyController turret = go.AddComponent<TurretEnemyController>();
			// The tween sits on the turret root itself, unlike the tanks, whose tween moves the
			// head.
			turret.tweenPosition = Tween<TweenPosition>(go);
			turret.headHolder = Obj("Head", go).transform;
			// The spawn hangs under the head, so it follows the head's turn.
			turret.attackSpawn = Obj("Spawn", turret.headHolder.gameObject).transform;
			turret.audioFire = go.AddComponent<AudioSource>();
			// The radar is an 8 by 2 by 8 trigger on layer 8, and it reports to the turret through
			// its controller field.
			GameObject radar = Obj("TurretRadar", go, "Untagged", 8);
			radar.AddComponent<BoxCollider>().size = new Vector3(8f, 2f, 8f);
			radar.collider.isTrigger = true;
			radar.AddComponent<TurretRadar>().controller = turret;
			return go;
		});
		Engine.RegisterPrefab("Tank/PlayerTank", () => {
			GameObject go = Obj("PlayerTank", null, "Player");
			go.AddComponent<BoxCollider>();
			// A tank that moves by its transform has a rigidbody without gravity; a ray that meets any
			// of its colliders, the aura's too, reports the tank.
			go.AddComponent<Rigidbody>().useGravity = false;
			go.AddComponent<Health>();
			HpGui hpGui = go.AddComponent<HpGui>();
			// The armour bar is a child object, so HpGui.setArmorEnabled can show or hide it on
			// its own.
			hpGui.armorBar = Obj("Armor Bar", go);
			TankController tank = go.AddComponent<TankController>();
			tank.hpGui = hpGui;
			tank.bodyHolder = Obj("Body", go).transform;
			tank.bodyHolder.gameObject.AddComponent<Renderer>();
			tank.headHolder = Obj("Head", go).transform;
			// The head sits 0.4 units above the root, and its tween moves the head, not the whole
			// tank.
			tank.headHolder.localPosition = new Vector3(0f, 0.4f, 0f);
			tank.tweenPosition = Tween<TweenPosition>(tank.headHolder.gameObject);
			tank.armorHolder = Obj("Armor", go).transform;
			tank.itemHolder = Obj("Items", go).transform;
			// The reload sound sits on the root; the tank has no renderer of its own, only the
			// body child does.
			tank.audioReload = go.AddComponent<AudioSource>();
			return go;
		});
		Engine.RegisterPrefab("Tank/BasicEnemy", () => {
			GameObject go = Obj("BasicEnemy", null, "Tank");
			go.AddComponent<BoxCollider>();
			go.AddComponent<Renderer>();
			go.AddComponent<Health>();
			// The path component lives on the enemy root, and the radar below gets it as well as
			// the controller.
			AIPath path = go.AddComponent<AIPath>();
			BasicEnemyController enemy = go.AddComponent<BasicEnemyController>();
			enemy.weaponName = "enemy_gun";
			enemy.bulletName = "PlaneRocket";
			enemy.headHolder = Obj("Head", go).transform;
			enemy.headHolder.localPosition = new Vector3(0f, 0.8f, 0f);
			enemy.tweenPosition = Tween<TweenPosition>(enemy.headHolder.gameObject);
			enemy.attackSpawn = Obj("Spawn", enemy.headHolder.gameObject).transform;
			// Like the turret's radar: a layer 8 trigger of 8 by 2 by 8 that tells the enemy and
			// its path what it sees.
			GameObject radar = Obj("Radar", go, "Untagged", 8);
			radar.AddComponent<BoxCollider>().size = new Vector3(8f, 2f, 8f);
			radar.collider.isTrigger = true;
			RadarController radarController = radar.AddComponent<RadarController>();
			radarController.controller = enemy;
			radarController.path = path;
			return go;
		});
		popupYesNo = Engine.Asset(() => {
			GameObject go = Obj("Popup Yes No", null, "Popup");
			PopopYesNo popup = go.AddComponent<PopopYesNo>();
			popup.lblMessage = Label(go, "lblMessage");
			// Both answer buttons carry the Popup tag like the popup root, and they call the
			// shop's yes and no actions.
			popup.yesAction = Button(go, "Yes", "btnShopYesClick", null, "Popup");
			popup.noAction = Button(go, "No", "btnShopNoClick", null, "Popup");
			return go;
		});
		popupOK = Engine.Asset(() => {
			GameObject go = Obj("Popup OK", null, "Popup");
			// This popup fills only lblMessage; its yesAction and noAction stay unset.
			go.AddComponent<PopopYesNo>().lblMessage = Label(go, "lblMessage");
			Button(go, "OK", "btnOKClick", null, "Popup");
			return go;
		});
		attribute = Engine.Asset(() => {
			GameObject go = Obj("Attribute");
			AttributeController controller = go.AddComponent<AttributeController>();
			controller.label = Label(go, "lblAttribute");
			// ShopTab.showTab multiplies this bar's x scale by the attribute value plus the owned
			// level, so value 3 at level 2 makes it five times as wide.
			controller.sprite = Sprite(go, "Bar", "bar");
			return go;
		});
		shopRow = Engine.Asset(() => {
			GameObject go = Obj("Shop Row", null, "ShopRow");
			ShopRow row = go.AddComponent<ShopRow>();
			row.table = Obj("Attributes", go).AddComponent<UITable>();
			// The attribute bars are parented to the inner table's transform, so the row's
			// table.Reposition lays them out.
			row.attributes = row.table.transform;
			row.titleLabel = Label(go, "lblTitle");
			// Left blank here; showTab sets it from the entity's iconName, and swaps BuyUpgrade to
			// another sprite once the item is owned.
			row.iconSprite = Sprite(go, "Icon", string.Empty);
			row.lblPrice = Label(go, "lblPrice");
			row.iconBuyUpgrade = Sprite(go, "BuyUpgrade", "satin_al");
			row.btnRowAction = Button(go, "Row");
			row.btnBuyAction = Button(go, "Buy");
			return go;
		});
	}

	static void MainMenu()
	{
		GameObject sessionGO = Obj("Session");
		Session session = sessionGO.AddComponent<Session>();
		session.buttonName = "example passphrase for the saves";
		session.soundMenu = Obj("sound-menu", sessionGO).AddComponent<AudioSource>();
		session.soundTrampet = Obj("sound-trampet", sessionGO).AddComponent<AudioSource>();
		session.soundList = new List<AudioSource> { session.soundMenu, session.soundTrampet };
		session.admob = sessionGO.AddComponent<AdMobPlugin>();
		Camera();

		// Everything under this root inherits the NGUI layer through Obj, and moving it to UiSpace
		// keeps the menu out of world rays.
		GameObject root = Obj("UI Root", null, Constants.NGUIController, Constants.NGUI_LAYER);
		root.transform.position = UiSpace;
		NGUIController ngui = root.AddComponent<NGUIController>();
		MainMenuEditor editor = root.AddComponent<MainMenuEditor>();
		editor.ngui = ngui;
		ngui.centerTransform = Obj("Center", root).transform;
		ngui.popupYesNoprefab = popupYesNo;
		ngui.popupOKprefab = popupOK;
		ngui.attributePrefab = attribute;

		UIPanel main = Window(root, "Main Panel");
		UIPanel campaigns = Window(root, "Campaign Panel");
		UIPanel levels = Window(root, "Level Panel");
		UIPanel shop = Window(root, "Shop Panel");
		UIPanel options = Window(root, "Options Panel");
		editor.mainPanel = main;
		WindowButton(main.gameObject, "Play", campaigns);
		WindowButton(main.gameObject, "Shop", shop);
		WindowButton(main.gameObject, "Options", options);
		Button(main.gameObject, "Quit", "btnMainBackClick");
		// A Back button with a null panel and HIDE goes into each sub-window.
		foreach (UIPanel panel in new[] { campaigns, levels, shop, options }) {
			WindowButton(panel.gameObject, "Back", null, WindowAction.WindowState.HIDE);
		}

		foreach (string campaign in new[] { Constants.CAMP_ISLAND, Constants.CAMP_PARKING_LOT }) {
			WindowAction action = WindowButton(campaigns.gameObject, campaign, levels);
			action.parameter = campaign;
			CampRow row = action.gameObject.AddComponent<CampRow>();
			row.campaignName = campaign;
			row.lblTitle = Label(action.gameObject, "lblTitle");
			row.kilitSprite = Sprite(action.gameObject, "Lock", "kilit");
			// The cast holds because Clickable always adds a BoxCollider.
			row.boxCollider = (BoxCollider)action.gameObject.collider;
			// Only the Island is open from the start.
			bool open = campaign == Constants.CAMP_ISLAND;
			// A locked row has its collider off, so it takes no click and shows the lock sprite
			// instead.
			row.boxCollider.enabled = open;
			row.kilitSprite.enabled = !open;
		}

		ngui.levelGuiList = new List<LevelGui>();
		for (int i = 1; i <= 32; i++) {
			// The object is named by its number because LevelGui.loadLevelGui reads its level back
			// from the name; renaming it would break the lookup.
			GameObject level = Obj(i.ToString(), levels.gameObject, Constants.LevelGui);
			LevelGui gui = level.AddComponent<LevelGui>();
			Label(level, "lblLevel", i.ToString());
			gui.stars = new[] { Sprite(level, "Star1", Constants.YILDIZ_BOS), Sprite(level, "Star2", Constants.YILDIZ_BOS), Sprite(level, "Star3", Constants.YILDIZ_BOS) };
			gui.kilitSprite = Sprite(level, "Lock", "kilit");
			// Levels 1 to 30 get a ButtonAction calling LoadLevelClick; levels 31 and 32 get a
			// plain collider with a LoadAction instead.
			GameObject button = i <= 30 ? Button(level, "Button", "LoadLevelClick").gameObject : Clickable(level, "Button");
			if (i > 30) button.AddComponent<LoadAction>();
			gui.boxCollider = (BoxCollider)button.collider;
			ngui.levelGuiList.Add(gui);
		}

		ngui.shopActionList = new List<LoadShopAction>();
		foreach (string slot in new[] { "b", "c", "d", "e", "f", "g" }) {
			LoadShopAction action = Clickable(shop.gameObject, slot).AddComponent<LoadShopAction>();
			action.entityButtonId = slot;
			// Slot b opens weapons, c armour, and every other slot, d to g, items.
			action.shopName = slot == "b" ? "weapon" : slot == "c" ? "armor" : "item";
			action.sprite = Sprite(action.gameObject, "Icon", string.Empty);
			ngui.shopActionList.Add(action);
		}
		ngui.shopTabWeapon = ShopTab(root, "Weapon Tab", EntityType.GUN);
		ngui.shopTabArmor = ShopTab(root, "Armor Tab", EntityType.ARMOR);
		ngui.shopTabItem = ShopTab(root, "Item Tab", EntityType.ITEM);
		ngui.statRowList = new List<StatRow>();
		foreach (AttributeType type in new[] { AttributeType.DMG, AttributeType.SPD, AttributeType.ARM, AttributeType.HLTH }) {
			// Named after the type, so the damage row is "DMG" with a label "lblDMG".
			StatRow stat = Obj(type.ToString(), shop.gameObject).AddComponent<StatRow>();
			stat.attributeType = type;
			stat.lblValue = Label(stat.gameObject, "lbl" + type);
			ngui.statRowList.Add(stat);
		}
		GameObject showcase = Obj("Showcase Tank", shop.gameObject);
		TankController tank = showcase.AddComponent<TankController>();
		// The showcase tank has only holders, no Health, collider or renderer, for the shop to
		// hang the chosen loadout on.
		tank.showCase = true;
		tank.headHolder = Obj("Head", showcase).transform;
		tank.bodyHolder = Obj("Body", showcase).transform;
		tank.armorHolder = Obj("Armor", showcase).transform;
		tank.itemHolder = Obj("Items", showcase).transform;
		ngui.tankController = tank;

		GameObject sound = Clickable(options.gameObject, "Sound");
		sound.AddComponent<UICheckbox>();
		sound.AddComponent<CheckBoxAction>().prefName = Constants.SOUND_STATUS;

		GameObject gold = Obj("Gold Bar", root, "GoldBar");
		gold.AddComponent<GoldBar>().lblGold = Label(gold, "lblGold");
		// The editor keeps the same label the GoldBar writes, so both update one text.
		editor.lblGoldPoint = gold.GetComponent<GoldBar>().lblGold;

		GameObject loading = Obj("Loading Panel", root);
		// Unlike the windows, this panel is not deactivated, so it is active from the start.
		loading.AddComponent<UIPanel>();
		loading.AddComponent<LoadingPanel>().lblProgress = Label(loading, "lblProgress");
		ngui.loadingPanel = loading;
	}

	static ShopTab ShopTab(GameObject root, string name, EntityType type)
	{
		UIPanel panel = Window(root, name);
		// Each tab is a hidden window of its own with its own Back button.
		WindowButton(panel.gameObject, "Back", null, WindowAction.WindowState.HIDE);
		ShopTab tab = panel.gameObject.AddComponent<ShopTab>();
		tab.entityType = type;
		tab.shopRowPrefab = shopRow;
		tab.attributePrefab = attribute;
		// showTab clears this table and fills it with one row per entity of the tab's type.
		tab.table = Obj("Rows", panel.gameObject).AddComponent<UITable>();
		return tab;
	}

	static void SinglePlayerScene()
	{
		Camera();
		// Only the play scene has this pathfinding object; the level editor has none.
		Obj("A*").AddComponent<AstarPath>();
		GameObject[] grounds = Grounds();
		GameObject root = Obj("UI Root (2D)", null, Constants.NGUIController, Constants.NGUI_LAYER);
		root.transform.position = UiSpace;
		SinglePlayer sp = root.AddComponent<SinglePlayer>();
		sp.islandParent = grounds[0];
		sp.islandGround = grounds[1];
		sp.parkingParent = grounds[2];
		sp.parkingGround = grounds[3];
		// These parents are empty at build time; the SinglePlayer script fills them.
		sp.tilesParent = Obj("Tiles");
		sp.obstacles = Obj("Obstacles");
		sp.junks = Obj("Junks", null, "Junks");

		GameObject loading = Obj("Loading Panel", root);
		loading.AddComponent<UIPanel>();
		sp.loadingPanel = loading.AddComponent<LoadingPanel>();
		sp.loadingPanel.lblProgress = Label(loading, "lblProgress");
		sp.joystickGO = Obj("Joystick", root);
		sp.easyJoystick = sp.joystickGO.AddComponent<EasyJoystick>();
		sp.tutorialPanel = Obj("Tutorial Panel", root);
		Sprite(sp.tutorialPanel, "Tutorial", "tutorial");

		sp.panelTop = Obj("Panel Top", root);
		TweenPosition top = Tween<TweenPosition>(sp.panelTop);
		// The top panel's tween runs toward 100 units up, and the bottom and middle panels come
		// from 100 units down and 500 units up.
		top.to = new Vector3(0f, 100f, 0f);
		sp.btnBack = Button(sp.panelTop, "btnBack").gameObject;

		sp.panelBottom = Obj("Panel Bottom", root);
		Tween<TweenPosition>(sp.panelBottom).from = new Vector3(0f, -100f, 0f);
		// The bottom panel also grows from zero scale while it moves.
		Tween<TweenScale>(sp.panelBottom).from = Vector3.zero;
		Button(sp.panelBottom, "btnResume", "btnBackClick");
		Button(sp.panelBottom, "btnRetry");
		Button(sp.panelBottom, "btnMainMenu");

		GameObject middle = Obj("Panel Middle", root);
		middle.AddComponent<UIPanel>();
		Tween<TweenPosition>(middle).from = new Vector3(0f, 500f, 0f);
		sp.lblTitle = Label(middle, "lblTitle");
		sp.star1 = Sprite(middle, "Star1", Constants.YILDIZ_BOS);
		sp.star2 = Sprite(middle, "Star2", Constants.YILDIZ_BOS);
		sp.star3 = Sprite(middle, "Star3", Constants.YILDIZ_BOS);
		sp.lblScorePoint = Label(middle, "lblScorePoint");
		sp.lblGoldPoint = Label(middle, "lblGoldPoint");
		sp.btnAgain = Button(middle, "btnAgain").gameObject;
		sp.uiBtnAgain = sp.btnAgain.AddComponent<UIImageButton>();
		sp.btnNext = Button(middle, "btnNext").gameObject;
		sp.uiBtnNext = sp.btnNext.AddComponent<UIImageButton>();
		// Next starts hidden, while Again stays visible.
		sp.btnNext.SetActive(false);
		Button(middle, "btnMainMenu");
	}

	static void LevelEditorScene()
	{
		Camera();
		GameObject[] grounds = Grounds();
		GameObject root = Obj("Level Editor", null, Constants.NGUIController, Constants.NGUI_LAYER);
		root.transform.position = UiSpace;
		LevelEditor editor = root.AddComponent<LevelEditor>();
		root.AddComponent<LevelSelectEditor>();
		// Its back action loads the main menu scene.
		root.AddComponent<BackClickAction>().levelName = "main-menu-ngui";
		editor.islandParent = grounds[0];
		editor.islandGround = grounds[1];
		editor.parkingParent = grounds[2];
		editor.parkingGround = grounds[3];
		editor.tilesParent = Obj("Tiles");
		editor.panelSave = Obj("Panel Save", root);
		editor.inputSave = Obj("inputSave", editor.panelSave).AddComponent<UIInput>();
		editor.inputSave.label = Label(editor.inputSave.gameObject, "lblInput");
		editor.lblResult = Label(editor.panelSave, "lblResult");
		// One button per entry in TileUtil.tileButtons, named by the tile type, which is also
		// passed to btnTileClick as its parameter.
		foreach (TileButton tile in TileUtil.tileButtons) {
			Button(root, tile.type, "btnTileClick", tile.type);
		}
		// These five buttons get no action name and rely on the scripts on the root.
		foreach (string name in new[] { "btnReset", "btnMap", "btnSave", "btnLoad", "btnBack" }) {
			Button(root, name);
		}
	}
}
