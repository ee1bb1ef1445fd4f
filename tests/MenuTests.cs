/*
 * Drives the main menu scene through Play with key presses and clicks, and checks labels, saved
 * values and scene state after each step. Each test begins from a fresh scene through Play.Start.
 * One test restarts only the scene with Program.Start so the menu is built again after progress is
 * saved. Gold from the T key pays for the shop purchases, and Session.mInst holds the owned
 * entities, equipped slots and selected level that the checks read.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuAsksBeforeQuittingAddsGoldOnTAndSavesTheSoundSwitch()
	{
		Play.Start("main-menu-ngui");
		Assert.Equal("0", Play.Text("lblGold"));
		// Menu sound is already playing before any setting is changed.
		Assert.True(Session.mInst.soundMenu.isPlaying);

		// Escape on the main panel opens the yes/no popup, and answering No destroys it, so Find
		// returns null.
		Play.Run("key Escape");
		Assert.Equal("Do you want to quit the game?", Play.Text("Popup Yes No(Clone)/lblMessage"));
		Play.Run("click No");
		Assert.Null(Play.Find("Popup Yes No(Clone)"));

		Play.Run("key T");
		// One press of T adds 10000 gold, which shows in the label and is written to the save.
		Assert.Equal("10000", Play.Text("lblGold"));
		Assert.Equal(10000, SaveUtil.GetGolds());

		Play.Run("click Options", "click Sound");
		// The first Sound click turns sound off: SOUND_STATUS becomes "0" and the listener is
		// muted. The second click brings the volume back to 1, and Escape goes back from Options
		// to the main panel.
		Assert.Equal("0", PlayerPrefs.GetString("SOUND_STATUS"));
		Assert.Equal(0f, AudioListener.volume);
		Play.Run("click Sound", "key Escape");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("Main Panel", UIWindow.current.name);

		// On the main panel Escape asks again, and Yes sets Engine.quit.
		Play.Run("key Escape", "click Yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LevelSelectShowsStarsAndLocksAndLoadsTheLevelOnce()
	{
		Play.Start("main-menu-ngui");
		// Saving Island level 1 with 2 stars makes level 2 playable, while level 3 stays locked.
		SaveUtil.SaveProgress("Island", 1, 100, 2, 100);
		Play.Run("click Play", "click Island");

		Assert.Equal(Constants.YILDIZ_DOLU, Play.Get<UISprite>("1/Star2").spriteName);
		Assert.Equal(Constants.YILDIZ_BOS, Play.Get<UISprite>("1/Star3").spriteName);
		Assert.False(Play.Get<UISprite>("2/Lock").enabled);
		Assert.True(Play.Get<UISprite>("3/Lock").enabled);
		// A click on a locked level's button is refused, and Program.Run writes the refusal to the
		// output.
		Assert.Contains("takes no click", Play.Run("click 3/Button"));

		NGUIController ngui = Play.Get<NGUIController>("UI Root");
		ngui.LoadLevelClick("2");
		// This second call comes while level 2 is already loading and is ignored, so SelectedLevel
		// stays 2.
		ngui.LoadLevelClick("1");
		Assert.True(Play.Find("Loading Panel").activeSelf);
		Play.Run("frames 1");
		Assert.Equal("single-player", Application.loadedLevelName);
		Assert.Equal(2, Session.mInst.SelectedLevel);

		// Restarts the scene without Engine.Reset, so the menu is built again around the next
		// save, where finishing level 30 unlocks 31.
		Program.Start("main-menu-ngui");
		SaveUtil.SaveProgress("Island", 30, 100, 1, 100);
		Play.Run("click Play", "click Island");
		Play.Find("31/Button").SendMessage("OnClick");
		Assert.Equal("Loading.", Play.Text("lblProgress"));
		Play.Run("frames 1");
		// Level 31 loads a different scene than level 2 did.
		Assert.Equal("single-player-ngui", Application.loadedLevelName);
		Assert.Equal(31, Session.mInst.SelectedLevel);
	}

	[Fact]
	public void ShopAsksThenChargesAndRefusesWithoutGoldOrPastLevelFive()
	{
		Play.Start("main-menu-ngui");
		Play.Run("click Shop", "click b");
		Assert.Equal("15000", Play.Text("Gun/lblPrice"));
		Assert.Equal("yukari_ok", Play.Get<UISprite>("Gun/BuyUpgrade").spriteName);

		Play.Run("click Gun/Buy");
		Assert.Equal("Do you want to upgrade Gun for 15000 gold?", Play.Text("lblMessage"));
		Play.Run("click Yes");
		// With 0 gold, the 15000 upgrade is refused after Yes.
		Assert.Equal("You have no money", Play.Text("Popup OK(Clone)/lblMessage"));
		Play.Run("click OK", "key T", "key T", "click Tesla-3/Buy");
		Assert.Equal("Do you want to buy Tesla-3 for 18000 gold?", Play.Text("lblMessage"));
		Play.Run("click Yes");
		// Two T presses give 20000 gold. Buying Tesla-3 for 18000 leaves 2000, sets entity "2" to
		// level 1 and raises the shown price to 27000.
		Assert.Equal(2000, SaveUtil.GetGolds());
		Assert.Equal("2000", Play.Text("lblGold"));
		Assert.Equal(1, Session.mInst.getItemLevel("2"));
		Assert.Equal("27000", Play.Text("Tesla-3/lblPrice"));
		Assert.Equal("yukari_ok", Play.Get<UISprite>("Tesla-3/BuyUpgrade").spriteName);

		// Once the item is at level 5, any further upgrade is refused.
		Session.mInst.saveEntity("2", 5);
		Play.Run("click Tesla-3/Buy", "click Yes");
		Assert.Equal("You can't upgrade more", Play.Text("Popup OK(Clone)/lblMessage"));
	}

	[Fact]
	public void EquippingFillsTheSlotOnlyWithAnOwnedEntityOfItsTypeOnce()
	{
		Play.Start("main-menu-ngui");
		Session s = Session.mInst;
		s.saveEntity("2", 1);
		s.saveEntity("10", 1);
		s.saveEntity("13", 1);

		Play.Run("click Shop", "click b", "click Tesla-3/Row");
		// The slot's key stores the equipped entity id, and the shop panel stays open.
		Assert.Equal("2", SaveUtil.getString("b"));
		Assert.Equal("Shop Panel", UIWindow.current.name);
		Assert.Equal("ikon_tesla", Play.Get<UISprite>("b/Icon").spriteName);
		Assert.Equal("tesla_gun(Clone)", Play.Find("Showcase Tank/Head").transform.GetChild(0).name);
		Assert.Equal("4", Play.Text("lblDMG"));

		Play.Run("click b", "click Flamer/Row");
		// Flamer is not owned, so it cannot fill the slot.
		Assert.Equal("You don't have this item", Play.Text("Popup OK(Clone)/lblMessage"));

		Play.Run("click OK", "key Escape", "click f", "click Movement Speed/Row", "click d", "click Attack Speed/Row");
		Assert.Equal("10", s.SelectedItem1);
		Assert.Equal("3", Play.Text("lblSPD"));
		Play.Run("click e", "click Attack Speed/Row");
		// Attack Speed already fills another slot, so picking it again leaves SelectedItem2 empty.
		Assert.Equal("", s.SelectedItem2);
		// Each equip builds the showcase tank again from the prefab's cooldown and speed.
		TankController tank = Play.Get<TankController>("Showcase Tank");
		Assert.Equal(1.7f, tank.coolDown, 3);
		Assert.Equal(3.7f, tank.speed, 3);
	}
}
