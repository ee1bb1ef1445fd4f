/*
 * Checks the save layer: gold and stars from SaveProgress, attribute totals and the tank built
 * from a loadout, campaign unlocking, and fallbacks for unreadable saved data or level strings.
 * Most tests start a fresh main menu scene through Play.Start, while the level-data test calls
 * Util directly.
 */
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void SaveProgressAwardsGoldAndKeepsTheBestStars()
	{
		Play.Start("main-menu-ngui");
		Assert.Equal(0, SaveUtil.GetGolds());

		// SaveProgress returns the gold it awards. Replaying level 9 with fewer stars awards 421,
		// so the total is 2421 + 421 = 2842.
		Assert.Equal(2421, SaveUtil.SaveProgress("Island", 9, 50, 2, 100));
		Assert.Equal(421, SaveUtil.SaveProgress("Island", 9, 50, 1, 100));

		Assert.Equal(2842, SaveUtil.GetGolds());
		// The gold total is not kept as plain text under key "k".
		Assert.NotEqual("2842", PlayerPrefs.GetString("k"));
		CampaignInfo campaign = (CampaignInfo)JsonReader.Deserialize(SaveUtil.getString("Island"), typeof(CampaignInfo));
		// The later 1-star run does not lower the stored 2 stars, and both saves share one level
		// entry.
		Assert.Equal(2, campaign.GetLevel("9").st);
		Assert.Single(campaign.levels);
	}

	[Fact]
	public void LoadoutTotalsAttributesAndBuildsThePlayerTank()
	{
		Play.Start("main-menu-ngui");
		Session s = Session.mInst;
		s.saveEntity("2", 3);
		s.saveEntity("7", 1);
		s.saveEntity("12", 2);
		s.saveEntity("13", 2);
		s.SelectedWeapon = "2";
		s.SelectedArmor = "7";
		s.SelectedItem1 = "12";
		s.SelectedItem2 = "13";
		s.calculateAttributes();
		// The owned levels of the four selected entities add up to damage 6, speed 4, armor 3 and
		// health 2.
		Assert.Equal(new[] { 6, 4, 3, 2 }, new[] { s.attributeScore.damage, s.attributeScore.speed, s.attributeScore.armor, s.attributeScore.health });

		Play.Run("click Play", "click Island");
		Play.Get<NGUIController>("UI Root").LoadLevelClick("1");
		// Three frames are enough for the player tank to be spawned with this loadout.
		Engine.Frames(3);
		GameObject player = Play.Find("PlayerTank(Clone)");
		TankController tank = player.GetComponent<TankController>();
		Health health = player.GetComponent<Health>();
		Assert.Equal(160, health.fullHealth);
		Assert.Equal(75, health.armor);
		Assert.True(Play.Find("PlayerTank(Clone)/Armor Bar").activeSelf);
		Assert.Equal(1.6f, tank.coolDown, 3);
		Assert.Equal("tesla_gun(Clone)", tank.weapon.name);
		Assert.Equal("TeslaRocket", tank.weapon.bulletName);
		Assert.Equal(200, tank.weapon.damage);
		Assert.Equal("armor_2(Clone)", tank.armorHolder.GetChild(0).name);
		Assert.Equal(3.9f, tank.speed, 3);
	}

	[Fact]
	public void ParkingLotOpensOnlyOnceIslandLevel32IsWon()
	{
		Play.Start("main-menu-ngui");
		// Island level 32 is not saved yet, so the locked campaign refuses the click.
		Assert.Contains("Parking Lot takes no click", Play.Run("click Play", "click Parking Lot"));

		SaveUtil.SaveProgress("Island", 32, 10, 1, 100);
		Program.Start("main-menu-ngui");

		// Empty output means the click was accepted.
		Assert.Equal("", Play.Run("click Play", "click Parking Lot"));
		Assert.Equal("Parking Lot", Session.mInst.SelectedCampaign);
	}

	[Fact]
	public void AnUnreadableInventoryFallsBackToTheFirstGun()
	{
		Play.Start("main-menu-ngui");
		PlayerPrefs.SetString("a", "not the saved map");
		// Unparseable data under "a" yields a map that holds only entity "1" at level 1.
		Assert.Equal(1, SaveUtil.getEntityMap()["1"]);
		Assert.Single(SaveUtil.getEntityMap());
	}

	[Fact]
	public void LevelDataDropsIncompleteEntriesAndRefusesAnythingButAList()
	{
		System.Collections.Generic.List<Tile> tiles = Util.getTileFromString("[{\"x\":1,\"y\":2,\"t\":\"Palm\"},{\"x\":3,\"t\":\"Rock\"},{\"x\":4,\"y\":5,\"t\":\"Tir\",\"r\":90}]");
		Assert.Equal(new[] { "Palm", "Tir" }, tiles.ConvertAll(t => t.type));
		// The entry without y is dropped, and r is -1 when it is missing.
		Assert.Equal(-1, tiles[0].r);
		Assert.Equal(90, tiles[1].r);
		// An object in place of a list gives null, and so does a level that does not exist.
		Assert.Null(Util.getTileFromString("{\"x\":1}"));
		Assert.Null(Util.getLevel(99, "Island"));
	}
}
