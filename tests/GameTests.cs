/*
 * Game tests run whole flows: starting the program on the main menu, building and playing a level,
 * finishing and moving on, starting a level from the menu, and using the level editor. They load
 * scenes and levels through Play, drive them with scripted input, and read back labels, sprites,
 * time scale, saved gold and the clipboard.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void TheGameStartsOnTheMainMenu()
	{
		Engine.Reset();
		// Console input is replaced by a single "show" command for Main and restored afterwards,
		// so later tests read the usual input.
		TextReader input = Console.In;
		Console.SetIn(new StringReader("show\n"));
		string output = Play.Log(() => Program.Main(new string[0]));
		Console.SetIn(input);

		Assert.Contains("scene: main-menu-ngui", output);
		Assert.Contains("label Gold Bar/lblGold: 0", output);
		Assert.Equal("Main Panel", UIWindow.current.name);
	}

	[Fact]
	public void ALevelIsBuiltFromItsFileAndPlays()
	{
		SinglePlayer sp = Play.Level(1);
		// Level 1 holds two rocks, a kont, a bush and the finish.
		Assert.Equal(5, sp.obstacles.transform.childCount);
		Transform player = Play.Find("PlayerTank(Clone)").transform;
		Assert.Equal(-6f, player.position.x, 3);
		Assert.Equal(-3f, player.position.z, 3);
		Assert.Equal(45, Play.Get<Health>("BasicEnemy(Clone)").fullHealth);
		Assert.True(sp.tutorialPanel.activeSelf);
		Assert.False(SinglePlayer.IsGamePaused());

		// The first Escape pauses the game: time scale 0, the ad shown and the joystick gone. The
		// second Escape resumes play and hides the ad.
		Play.Run("key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Session.mInst.admob.visible);
		Assert.Null(Play.Find("Joystick"));
		Play.Run("key Escape");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Session.mInst.admob.visible);

		// Nine frames of right-axis input move the tank from x -6 past -5.3, and joystick input
		// then moves it along z.
		Play.Run("axis 1 0", "frames 9", "axis 0 0");
		Assert.True(player.position.x > -5.3f);
		Play.Run("joystick 0 1", "frames 4", "joystick 0 0", "frames 2");
		Assert.True(player.position.z > -2.7f);
		// The first touch fires, counts one fire and closes the tutorial. The rocket flies toward
		// the point (4.9, 0) at the tank's height.
		Play.Run("touch 600 240");
		Assert.Equal(1, SinglePlayer.numOfFires);
		Assert.False(sp.tutorialPanel.activeSelf);
		Vector3 velocity = Play.Find("PlaneRocket(Clone)").rigidbody.velocity;
		Vector3 aim = new Vector3(4.9f, player.position.y, 0f) - player.position;
		Assert.True(Vector3.Dot(velocity.normalized, aim.normalized) > 0.99f);

		// Level 2 opens without the tutorial panel.
		Assert.False(Play.Level(2).tutorialPanel.activeSelf);
	}

	[Fact]
	public void ReachingTheFinishScoresSavesAndMovesOn()
	{
		SinglePlayer sp = Play.Level(1);
		Play.Run("enter Finish(Clone) PlayerTank(Clone)");
		Assert.Equal("Mission Completed", Play.Text("lblTitle"));
		// The finish pauses the game at once, and sixty frames let the score and stars count up.
		Assert.True(SinglePlayer.IsGamePaused());
		Play.Run("frames 60");
		// 1100 of 1200 is past the three-star mark of 1080, which the count's last step reaches.
		Assert.Equal("1100", Play.Text("lblScorePoint"));
		Assert.Equal(Constants.YILDIZ_DOLU, Play.Get<UISprite>("Star2").spriteName);
		Assert.Equal(Constants.YILDIZ_DOLU, Play.Get<UISprite>("Star3").spriteName);
		Assert.Equal("+1386", Play.Text("lblGoldPoint"));
		Assert.Equal(1386, SaveUtil.GetGolds());

		// Next loads level 2 unpaused. Retry from the pause menu then reloads level 2 with the
		// tank back at z -2.
		Play.Run("click btnNext", "frames 40");
		Assert.Equal(2, sp.currentLevel);
		Assert.False(SinglePlayer.IsGamePaused());
		Play.Run("key Escape", "click btnRetry", "frames 40");
		Assert.Equal(2, sp.currentLevel);
		Assert.False(SinglePlayer.IsGamePaused());
		Assert.Equal(-2f, Play.Find("PlayerTank(Clone)").transform.position.z, 3);
		Play.Run("click btnMainMenu");
		Assert.Equal("main-menu-ngui", Application.loadedLevelName);

		sp = Play.Level(32);
		// From level 32, the next button leads to level 1.
		Play.Run("enter Finish(Clone) PlayerTank(Clone)", "frames 200", "click btnNext", "frames 40");
		Assert.Equal(1, sp.currentLevel);
	}

	[Fact]
	public void ALevelFromTheMenuScoresOnlyItsOwnRound()
	{
		Play.Level(1);
		string win = "enter Finish(Clone) PlayerTank(Clone)";
		// Two rounds are won before returning to the menu, and then level 3 is picked from the
		// island. The gold shown must come from that round alone.
		Play.Run(win, "frames 100", "click btnNext", "frames 55", win, "frames 100", "click btnMainMenu");
		Play.Run("click Play", "click Island", "click 3/Button", "frames 55", win, "frames 100");
		Assert.Equal(Constants.YILDIZ_DOLU, Play.Get<UISprite>("Star3").spriteName);
		Assert.Equal("+1391", Play.Text("lblGoldPoint"));
	}

	[Fact]
	public void TheEditorPlacesErasesSavesAndLoadsTiles()
	{
		Play.Start("level-editor");
		LevelEditor editor = Play.Get<LevelEditor>("Level Editor");
		Assert.True(editor.parkingParent.activeSelf);
		// The third palette click turns the turret three quarters.
		Play.Run("click Bush", "touch 400 240", "click Wall", "touch 440 240", "click Tir", "touch 360 240", "click Eraser", "touch 440 240");
		Play.Run("click btnSave");
		string saved = "[{\"x\":4,\"y\":5,\"t\":\"Tir\",\"r\":270},{\"x\":4,\"y\":6,\"t\":\"Bush\"}]";
		// Save puts the JSON both on the clipboard and into the input label.
		Assert.Equal(saved, GUIUtility.systemCopyBuffer);
		Assert.Equal(saved, Play.Text("lblInput"));

		Play.Run("click btnReset");
		Assert.Null(Play.Find("Bush(Clone)"));
		string level = "[{\"x\":1,\"y\":2,\"t\":\"Tir\",\"r\":180}]";
		// Loading typed data places a turret turned 180 degrees, and saving it again must give
		// back the same text.
		Play.Run("type " + level, "click btnLoad");
		Assert.Equal(180f, Play.Find("Tir(Clone)").transform.eulerAngles.y, 2);
		Assert.Equal("Level loaded.", Play.Text("lblResult"));
		Play.Run("click btnSave");
		Assert.Equal(level, GUIUtility.systemCopyBuffer);
		// Text that isn't level data reports an error, shown in red.
		Play.Run("type nonsense", "click btnLoad");
		Assert.Equal("Invalid level data!", Play.Text("lblResult"));
		Assert.Equal(Color.red, Play.Get<UILabel>("lblResult").color);

		// Switching to the map clears the tiles and shows the island area instead of the parking
		// area, and one scroll step sets the field of view to 35.
		Play.Run("click btnMap", "scroll 1");
		Assert.Null(Play.Find("Tir(Clone)"));
		Assert.True(editor.islandParent.activeSelf);
		Assert.False(editor.parkingParent.activeSelf);
		Assert.Equal(35f, Camera.main.fieldOfView, 3);
		// Escape leaves the editor for the main menu.
		Play.Run("key Escape");
		Assert.Equal("main-menu-ngui", Application.loadedLevelName);
	}
}
