/*
 * Combat tests load a level with Play.Level, feed it input, trigger and frame commands through
 * Play.Run, and then read back components, label texts and static counters on SinglePlayer. They
 * cover player shots, armour, hearts, auras, mission failure, enemy line of sight, crates,
 * invisibility and turrets. Objects are looked up by their clone names, so a Find that returns
 * null means the object has been destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	[Fact]
	public void PlayersShotsDestroyAnEnemyAndTheKillCounts()
	{
		Play.Level(5);
		GameObject player = Play.Find("PlayerTank(Clone)");
		Health enemy = Play.Get<Health>("BasicEnemy(Clone)");

		Play.Run("touch 200 320");
		BulletCollision bullet = Play.Get<BulletCollision>("PlaneRocket(Clone)");
		Assert.Same(player, bullet.initiatorGO);
		Assert.Equal(75, bullet.damage);
		// The enter command fires the trigger between rocket and enemy. One hit leaves the enemy
		// at 30, counts one hit and removes the rocket.
		Play.Run("enter PlaneRocket(Clone) BasicEnemy(Clone)");
		Assert.Equal(30, enemy.GetHealth());
		Assert.Equal(1, SinglePlayer.numOfHits);
		Assert.Null(Play.Find("PlaneRocket(Clone)"));

		// The hundred frames run before the second shot. The second hit destroys the enemy, and
		// the destroyed-enemy count rises to 1.
		Play.Run("frames 100", "touch 200 320", "enter PlaneRocket(Clone) BasicEnemy(Clone)");
		Assert.Null(Play.Find("BasicEnemy(Clone)"));
		Assert.Equal(1, SinglePlayer.numOfDestroyedEnemies);

		// Entering the finish ends the level, and the hundred frames let the score label count up
		// to its final value.
		Play.Run("enter Finish(Clone) PlayerTank(Clone)", "frames 100");
		Assert.Equal("1900", Play.Text("lblScorePoint"));
	}

	[Fact]
	public void ArmourTakesDamageFirstHeartsHealToFullAndAurasStopOnlyOthersBullets()
	{
		Play.Level(1, "11");
		GameObject player = Play.Find("PlayerTank(Clone)");
		Health health = player.GetComponent<Health>();

		// With 30 armour, 50 damage empties the armour and takes the remaining 20 from health, so
		// 100 less 20 leaves 80.
		health.SetArmor(30);
		health.adjustHealth(50);
		Assert.Equal(0, health.armor);
		Assert.Equal(80, health.GetHealth());
		// A heart spawned on the tank is picked up through its trigger. It brings health back to
		// the full 100 and is then removed.
		Object.Instantiate(Resources.Load("Heart"), player.transform.position, Quaternion.identity);
		Play.Run("enter Heart(Clone) PlayerTank(Clone)");
		Assert.Equal(100, health.GetHealth());
		Assert.Null(Play.Find("Heart(Clone)"));

		GameObject aura = Play.Find("Aura(Clone)");
		Assert.Same(player, aura.GetComponent<AuraTrigger>().initiatorGO);
		Play.Run("touch 600 240");
		GameObject own = Play.Find("PlaneRocket(Clone)");
		// The player's own rocket is pushed through the aura. Its initiator is the aura's owner,
		// so it must survive the frame.
		Engine.Trigger(own, aura, true);
		// The enemy at (2, 1) sees the tank through its aura and fires.
		player.transform.position = new Vector3(-1f, 0.33f, 1f);
		Play.Run("enter Radar PlayerTank(Clone)", "frames 2");
		// The enemy's rocket is the last clone with that name, because it is made after the
		// player's own.
		GameObject other = Engine.Objects.Last(o => o.name == "PlaneRocket(Clone)");
		Assert.Same(Play.Find("BasicEnemy(Clone)"), other.GetComponent<BulletCollision>().initiatorGO);
		Engine.Trigger(other, aura, true);
		Engine.Frame();
		// Unity's bool conversion on objects shows that the player's rocket is still alive and the
		// enemy's rocket was destroyed after one frame.
		Assert.True(own);
		Assert.False(other);
	}

	[Fact]
	public void PlayerAtZeroHealthFailsTheMissionAndSavesNothing()
	{
		Play.Level(1);
		// Damage of 1000 takes the tank from full health to zero at once, and the ten frames let
		// the failure screen appear.
		Play.Get<Health>("PlayerTank(Clone)").adjustHealth(1000);
		Play.Run("frames 10");

		Assert.Equal("Mission Failed", Play.Text("lblTitle"));
		Assert.True(Play.Find("btnAgain").activeSelf);
		Assert.Null(Play.Find("btnNext"));
		// A failed mission pays no gold and writes no Island save entry.
		Assert.Equal("0", Play.Text("lblGoldPoint"));
		Assert.Equal("", SaveUtil.getString("Island"));
		Assert.Equal(0, SaveUtil.GetGolds());

		// Retry reloads the level at full health and clears the static game-over flag.
		Play.Run("click btnAgain", "frames 40");
		Assert.Equal(100, Play.Get<Health>("PlayerTank(Clone)").GetHealth());
		Assert.False(SinglePlayer.gameOver);
	}

	[Fact]
	public void EnemiesFireOnlyWithAClearLineButTheMortarFiresThroughCover()
	{
		Play.Level(1);
		GameObject enemy = Play.Find("BasicEnemy(Clone)");
		Transform player = Play.Find("PlayerTank(Clone)").transform;
		// A rock stands between the enemy at (2, 1) and this spot.
		player.position = new Vector3(5f, 0.33f, 1f);
		// With the rock in the way, radar contact plus five frames must not produce a rocket.
		Play.Run("enter Radar PlayerTank(Clone)", "frames 5");
		Assert.Null(Play.Find("PlaneRocket(Clone)"));

		// Under a moved parent the enemy still looks from where it stands, not past the rock.
		GameObject holder = new GameObject("holder");
		holder.transform.position = new Vector3(-4f, 0f, 0f);
		enemy.transform.parent = holder.transform;
		player.position = new Vector3(-1f, 0.33f, 1f);
		// Twelve frames with a clear line let the enemy fire a rocket that carries 55 damage.
		Play.Run("frames 12");
		BulletCollision rocket = Play.Get<BulletCollision>("PlaneRocket(Clone)");
		Assert.Same(enemy, rocket.initiatorGO);
		Assert.Equal(55, rocket.damage);

		// Level 5's enemy fires BombBullet clones, and it fires even with a wall placed between it
		// and the tank.
		Play.Level(5);
		player = Play.Find("PlayerTank(Clone)").transform;
		player.position = new Vector3(-2f, 0.33f, 2f);
		Object.Instantiate(Resources.Load("Wall"), new Vector3(-3.5f, 0f, 2f), Quaternion.identity);
		Play.Run("enter Radar PlayerTank(Clone)", "frames 2");
		Assert.Same(Play.Find("BasicEnemy(Clone)"), Play.Get<BulletCollision>("BombBullet(Clone)").initiatorGO);
	}

	[Fact]
	public void ABrokenCrateBreaksOnceAndItsDebrisHidesNoTank()
	{
		Play.Level(1);
		// A crate between the enemy at (2, 1) and the tank.
		Play.Find("PlayerTank(Clone)").transform.position = new Vector3(-1f, 0.33f, 1f);
		Object.Instantiate(Resources.Load("Crate"), new Vector3(0.5f, 0.33f, 1f), Quaternion.identity);
		// With the crate blocking the line, the enemy holds fire for twelve frames.
		Play.Run("enter Radar PlayerTank(Clone)", "frames 12");
		Assert.Null(Play.Find("PlaneRocket(Clone)"));

		// The player's shot breaks the crate. Twelve more frames, with only debris in the line,
		// let the enemy fire.
		Play.Run("touch 600 240", "enter Crate(Clone) PlaneRocket(Clone)", "frames 12");
		GameObject rocket = Play.Find("PlaneRocket(Clone)");
		Assert.Same(Play.Find("BasicEnemy(Clone)"), rocket.GetComponent<BulletCollision>().initiatorGO);
		// Entering the broken crate again leaves the rocket alive and makes no second explosion.
		Play.Run("enter Crate(Clone) PlaneRocket(Clone)");
		Assert.True(rocket);
		Assert.Single(Engine.Objects, o => o.name == "Crate Explotion(Clone)");
	}

	[Fact]
	public void AnInvisibleTankIsNoTargetForEnemiesMortarsOrTurrets()
	{
		// Under this setup the tank must go unseen, so no rocket or bomb may appear after radar
		// contact in level 1, level 5 or level 3.
		Play.Level(1, "14");
		Play.Find("PlayerTank(Clone)").transform.position = new Vector3(-1f, 0.33f, 1f);
		Play.Run("enter Radar PlayerTank(Clone)", "frames 12");
		Assert.Null(Play.Find("PlaneRocket(Clone)"));

		// Each stage goes back to the main menu before the next level is loaded.
		Play.Run("click btnMainMenu");
		Play.Load(5);
		Play.Run("enter Radar PlayerTank(Clone)", "frames 12");
		Assert.Null(Play.Find("BombBullet(Clone)"));

		Play.Run("click btnMainMenu");
		Play.Load(3);
		Play.Find("PlayerTank(Clone)").transform.position = new Vector3(5f, 0.33f, 3f);
		Play.Run("enter TurretRadar PlayerTank(Clone)", "frames 60");
		Assert.Null(Play.Find("PlaneRocket(Clone)"));
	}

	[Fact]
	public void TurretRisesFiresOnceUpAndSinksWhenThePlayerLeaves()
	{
		Play.Level(3);
		GameObject turret = Play.Find("Tir(Clone)");
		Play.Find("PlayerTank(Clone)").transform.position = new Vector3(5f, 0.33f, 3f);

		// Ten frames after radar contact the turret has not fired. Fifty more frames bring it up
		// to a height of 0.1 and one shot.
		Play.Run("enter TurretRadar PlayerTank(Clone)", "frames 10");
		Assert.Null(Play.Find("PlaneRocket(Clone)"));
		Play.Run("frames 50");
		Assert.Equal(0.1f, turret.transform.position.y, 3);
		Assert.Same(turret, Play.Get<BulletCollision>("PlaneRocket(Clone)").initiatorGO);

		// Leaving the radar sinks the turret to -0.4 over sixty frames and clears its target.
		Play.Run("exit TurretRadar PlayerTank(Clone)", "frames 60");
		Assert.Equal(-0.4f, turret.transform.position.y, 3);
		Assert.Null(turret.GetComponent<TurretEnemyController>().target);
	}
}
