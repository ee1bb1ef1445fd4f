/*
 * Component tests build bare objects in a scene emptied by Play.Empty, attach a single game script
 * and check its effect after a few engine frames. They cover spinning, delayed animation, mouse
 * aiming, projectile launch, path walking, joystick and button input, contact logging, binary
 * saving and survival waves. Most of them check transform values or the text captured by Play.Log.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests
{
	[Fact]
	public void SpinTurnsByRotationsPerSecondWithOrWithoutARigidbody()
	{
		Play.Empty();
		GameObject plain = new GameObject("plain");
		plain.AddComponent<Spin>();
		GameObject body = new GameObject("body");
		body.AddComponent<Rigidbody>().useGravity = false;
		body.AddComponent<Spin>();
		Engine.Frame();
		// 0.1 turns a second over one 0.02 s frame.
		Assert.Equal(0.72f, plain.transform.eulerAngles.y, 3);
		// 0.1 turns × 0.02 s × 360 degrees gives 0.72, and the object with a Rigidbody must turn
		// just as far.
		Assert.Equal(0.72f, body.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void AnimationDelayStopsTheAnimationThenPlaysItAfterTheWait()
	{
		Play.Empty();
		Animation[] animations = Enumerable.Range(0, 40).Select(i => {
			GameObject go = new GameObject("animated");
			go.AddComponent<Animation>().Play();
			go.AddComponent<AnimationDelay>();
			return go.animation;
		}).ToArray();
		// After two frames at least one of the forty animations is stopped. After a hundred more,
		// every one of them plays again.
		Engine.Frames(2);
		Assert.Contains(animations, a => !a.isPlaying);
		Engine.Frames(100);
		Assert.All(animations, a => Assert.True(a.isPlaying));
	}

	[Fact]
	public void LookAtMouseTurnsTowardTheGroundPointUnderTheMouse()
	{
		Play.Empty();
		GameObject camera = new GameObject("camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().fieldOfView = 45f;
		// The camera looks straight down from the scene's camera height, so the mouse point maps
		// onto the ground plane below it.
		camera.transform.position = new Vector3(0f, Scenes.CameraHeight, 0f);
		camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		LookAtMouse look = new GameObject("turret").AddComponent<LookAtMouse>();
		look.speed = 100f;
		Engine.mousePosition = new Vector3(600f, 240f, 0f);
		Engine.Frame();
		// A dot product above 0.999 with +x means the target rotation faces almost exactly toward
		// +x, where the ground point under the mouse lies.
		Assert.True(Vector3.Dot(look.targetRotation * Vector3.forward, Vector3.right) > 0.999f);
	}

	[Fact]
	public void ProjectileLaunchesASphereUpwardTowardItsTarget()
	{
		Play.Empty();
		GameObject target = new GameObject("target");
		target.transform.position = new Vector3(10f, 0f, 0f);
		new GameObject("gun").AddComponent<Projectile>().target = target;
		// Mouse0 launches a Sphere clone whose velocity rises and heads along +x toward the
		// target, with no z part.
		Play.Run("key Mouse0");
		Vector3 velocity = Play.Find("Sphere(Clone)").rigidbody.velocity;
		Assert.True(velocity.y > 1f);
		Assert.True(velocity.x > 1f);
		Assert.Equal(0f, velocity.z, 3);
	}

	[Fact]
	public void AStarAITestWalksThePathItAskedFor()
	{
		Play.Empty();
		GameObject walker = new GameObject("walker");
		walker.AddComponent<Seeker>();
		walker.AddComponent<CharacterController>();
		AStarAITest ai = walker.AddComponent<AStarAITest>();
		ai.targetPosition = new Vector3(10f, 0f, 0f);
		Engine.Frames(10);
		// The path's second point must be the target itself, and ten frames move the walker to x
		// 0.36.
		Assert.Equal(ai.targetPosition, ai.path.vectorPath[1]);
		Assert.Equal(0.36f, walker.transform.position.x, 3);
	}

	[Fact]
	public void MovementControllerCopiesTheJoystickAndExitLoadsTheStartMenu()
	{
		Play.Empty();
		MovementController mover = new GameObject("mover").AddComponent<MovementController>();
		// Pushing the joystick copies its axis into the mover straight away, without running a
		// frame.
		new GameObject("joystick").AddComponent<EasyJoystick>().Push(new Vector2(0.5f, -1f), false);
		Assert.Equal(0.5f, mover.joystickAxis.x);
		Assert.Equal(-1f, mover.joystickAxis.y);
		GameObject exit = new GameObject("Exit");
		exit.AddComponent<EasyButton>().buttonName = "Exit";
		// The exit button asks for the StartMenu level, and the log line shows that this load was
		// attempted.
		string log = Play.Log(() => {
			exit.SendMessage("OnClick");
			Engine.Frame();
		});
		Assert.Contains("Level 'StartMenu' couldn't be loaded", log);
	}

	[Fact]
	public void GroundTocuhLogsEachContactPoint()
	{
		Play.Empty();
		GameObject ground = new GameObject("ground");
		ground.AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 10f);
		ground.AddComponent<GroundTocuh>();
		GameObject ball = new GameObject("ball");
		ball.AddComponent<BoxCollider>();
		ball.transform.position = new Vector3(1f, 1f, 2f);
		// The ground box is 1 high and centred at the origin, so its top face at y 0.5 holds the
		// contact under the ball at x 1, z 2.
		string log = Play.Log(() => Play.Run("enter ground ball"));
		Assert.Contains("col:ball", log);
		Assert.Contains("contact:[(1.0, 0.5, 2.0)]", log);
	}

	[Fact]
	public void SaveBinaryWritesTheFileLoadBinaryReads()
	{
		string path = Application.persistentDataPath + "/data.dat";
		// The file is deleted first, so its existence afterwards can only come from SaveBinary.
		File.Delete(path);
		Util.SaveBinary();
		Assert.True(File.Exists(path));
		Assert.Contains("s:test", Play.Log(Util.LoadBinary));
	}

	[Fact]
	public void SurvivalModeSpawnsAGrowingWaveOnlyOnceAllEnemiesAreGone()
	{
		SinglePlayer sp = Play.Level(1);
		sp.currentWaveLevel = 3;
		sp.survivalMode();
		// Skip(1) leaves out the level's own enemy, so only the spawned wave is counted, and wave
		// level 3 spawns three enemies.
		Health[] wave = Engine.Objects.Where(o => o.name == "BasicEnemy(Clone)").Skip(1).Select(o => o.GetComponent<Health>()).ToArray();
		Assert.Equal(3, wave.Length);
		Engine.Frame();
		Assert.NotNull(wave[0].GetComponent<BasicEnemyController>().weapon);
		Assert.Equal(4, sp.currentWaveLevel);
		// A second call while that wave is alive leaves the wave level at 4.
		sp.survivalMode();
		Assert.Equal(4, sp.currentWaveLevel);

		wave[0].adjustHealth(1000);
		// Killing the same enemy twice counts it only once.
		wave[0].adjustHealth(1000);
		Assert.Equal(1, SinglePlayer.numOfDestroyedEnemies);
		wave[1].adjustHealth(1000);
		wave[2].adjustHealth(1000);
		sp.currentWaveLevel = 10;
		// Once the wave is gone, a call at wave level 10 must leave both the wave level and the
		// enemy count at 10.
		sp.survivalMode();
		Assert.Equal(10, sp.currentWaveLevel);
		Assert.Equal(10, SinglePlayer.currentEnemyCount);
	}
}
