/*
 * Shared constants: tag names, layer numbers, gameplay scaling values, on and off strings and
 * short key strings.
 */
using UnityEngine;

public class Constants {

	public static Vector3 zVector = new Vector3(0, 0, -10);
	public static Vector3 zVector2 = new Vector3(0, 0, -100);
	
	public const string CAMP_ISLAND  = "Island";
	public const string CAMP_PARKING_LOT  = "Parking Lot";
	
		
	public const float MOVE_SPEED_PER_LEVEL = 0.2f;
	
	/// <summary>
	/// Item identifiers are kept as strings, not numbers.
	/// </summary>
	public const string ITEM_MOVE_SPEED  = "13";
	public const string ITEM_INVIS = "14";
	
	/// <summary>
	/// String forms of on and off; CheckBoxAction writes these under a preference key and reads
	/// them back.
	/// </summary>
	public const string ENABLED = "1";
	public const string DISABLED = "0";
		
	public const int BULLET_SPEED_PER_LEVEL = 10;
	
	public const int HEALTH_PER_LEVEL = 15;
	public const int DAMAGE_PER_LEVEL = 5;
	public const int INIT_PLAYER_HEALTH = 100;
	public const int BASE_HEALTH  = 30;
	public const int BASE_ARMOR = 25;
	public const int MAX_ENTITY_LEVEL = 5;
	
	public const string Popup = "Popup";
	/// <summary>
	/// Tag of the UI root object that ButtonAction, LoadAction, LoadShopAction and WindowAction
	/// look up.
	/// </summary>
	public const string NGUIController = "NGUIController";
	public const string POS_RIGHT = "Right";
	public const string EMPTY = "";
	
	/// <summary>
	/// Layer indices; BulletCollision ignores any trigger whose object is not on layer 0.
	/// </summary>
	public const int DEFAULT_LAYER = 0;
	public const int NGUI_LAYER = 9;
	
	public const float FIRE_RECOIL_RANGE = 0.2f;
	
	public const string Obstacle = "Obstacle";
	/// <summary>
	/// Tag names compared against GameObject.tag by the collision and radar scripts.
	/// </summary>
	public const string BULLET = "Bullet";
	public const string PLAYER = "Player";
	public const string Ground = "Ground";
	public const string LOWER = "Lower";
	public const string TANK = "Tank";
	public const string LevelGui = "LevelGui";
	
	public const string YILDIZ_BOS = "yildiz_bos";
	public const string YILDIZ_DOLU = "yildiz_dolu";
	
	public const string Session = "Session";
	public const string Progress = "Progress";
	
	public const string Vertical = "Vertical";
	public const string Horizontal = "Horizontal";
	
	/// <summary>
	/// Distinct one-letter key strings; two constants sharing a letter would make them
	/// indistinguishable wherever they are used as keys.
	/// </summary>
	public const string PLAYER_ITEMS = "a";
	public const string SELECTED_WEAPON = "b";
	public const string SELECTED_ARMOR = "c";
	public const string SELECTED_ITEM1 = "d";
	public const string SELECTED_ITEM2 = "e";
	public const string SELECTED_ITEM3 = "f";
	public const string SELECTED_ITEM4 = "g";
	public const string SETTINGS_JOYSTICK_POS = "h";
	public const string PROGRESS_ISLAND = "i";
	public const string PROGRESS_GARRAGE = "j";
	public const string BUTTON_NAME = "k";
	
	public const string SOUND_STATUS = "SOUND_STATUS";
}
