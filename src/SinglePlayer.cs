/*
 * Runs a single-player tank level. Start builds a grid of ground cells under the chosen campaign's
 * ground, then createTilesFromList places the player, enemies and obstacle prefabs on matching
 * cells and updates the A* graph around obstacles. Static counters and the static pause flag are
 * shared with other scripts and are reset here for each level. A loading panel animates until
 * loadingDone is set, then fades out and unpauses; game over pauses, shows the result panel and
 * counts the score up, and Next, Again and Retry rebuild through restartLevel then loadLevel
 * behind the loading panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;


public class SinglePlayer : MonoBehaviour
{

	public GameObject tutorialPanel;
	public GameObject islandParent;
	public GameObject parkingParent;
	public GameObject islandGround;
	public GameObject parkingGround;

	private bool toggleLayer = false;
	public LoadingPanel loadingPanel;
	public UILabel lblGoldPoint;

	public UIImageButton uiBtnAgain;
	public UIImageButton uiBtnNext;

	public UILabel lblScorePoint;

	/// <summary>
	/// World spacing between neighbouring ground cells: one unit, matching col and row, which are
	/// the ground's size in whole units.
	/// </summary>
	private float tileDistance = 1f;
	private int col = 1;
	private int row = 1;
	private bool created = false;

	public UILabel lblTitle;
	public UISprite star1;
	public UISprite star2;
	public UISprite star3;

	public GameObject btnBack;
	public GameObject btnAgain;
	public GameObject btnNext;

	public GameObject panelTop;
	public GameObject panelBottom;

	public GameObject joystickGO;
	public EasyJoystick easyJoystick;

	/// <summary>
	/// Ground mesh of the selected campaign; its bounds give the grid origin and the cell counts.
	/// </summary>
	private GameObject groundGO;

	public int currentLevel = 1;

	private GameObject player;
	public bool menuMode = false;

	public float speed = 2f;

	/// <summary>
	/// Static, so they keep their values across scene reloads; Start and restartLevel set them back
	/// to zero.
	/// </summary>
	public static int numOfEnemies = 0;
	public static int numOfFires = 0;
	public static int numOfHits = 0;

	public static int numOfDestroyedEnemies = 0;

	public static bool gameOver = false;

	public static int currentEnemyCount = 0;

	/// <summary>
	/// Read through IsGamePaused and changed only by SetGamePause.
	/// </summary>
	private static bool gamePaused = false;

	public GameObject obstacles;
	public GameObject tilesParent;
	public GameObject junks;

	/// <summary>
	/// The last level tile list placed; it is set only after the whole list has been processed
	/// without an exception.
	/// </summary>
	private List<Tile> currentTileList;

	/// <summary>
	/// Keys have the form "x-y", and checkUnwalkable only tests membership.
	/// </summary>
	private Dictionary<string, int> dictionary = new Dictionary<string, int> ();

	private float minFov = 1f;
	private float maxFov = 45f;

	private float sensitivity = 10f;

	public List<GameObject> enemyList;

	/// <summary>
	/// Every spawned ground cell in the order createGroundTiles adds them, each carrying a TileInfo
	/// with its grid coordinates.
	/// </summary>
	private List<GameObject> groundTiles = new List<GameObject> ();

	/// <summary>
	/// Ends the dot loop in myLoadingScreen; Start and each CallBack coroutine set it once the
	/// level is built.
	/// </summary>
	private bool loadingDone = false;
	/// <summary>
	/// Height at which survivalMode and instantiatePlayer spawn tanks.
	/// </summary>
	private float yPos = 1f;

	public int currentWaveLevel = 1;

	private Quaternion q = Quaternion.identity;

	/// <summary>
	/// A timeScale of 0 stops physics, scaled tweens and WaitForSeconds, which is why the loading
	/// fade ignores time scale. Pausing shows the ad, and resuming hides it and plays the given
	/// sound.
	/// </summary>
	public static void SetGamePause (bool flag)
	{
		Time.timeScale = flag ? 0 : 1;
		gamePaused = flag;
		if (flag) {
			AdUtil.ShowAd ();
		} else {
			AdUtil.HideAd ("sound-trampet");
		}
	}

	public static bool IsGamePaused ()
	{
		return gamePaused;
	}

	/// <summary>
	/// Runs on the loading panel's object and rewrites the progress label every waitTime seconds
	/// until loadingDone becomes true, then fades the panel out.
	/// </summary>
	IEnumerator myLoadingScreen (float waitTime, LoadingPanel panel)
	{

		int counter = 0;
		string dots = null;
		while (!loadingDone) {
			
			// counter cycles 0, 1, 2, so the label shows one, two, then three dots and starts
			// over.
			switch (counter % 3) {
				case 0:
					dots = ".";
					break;
				case 1:
					dots = "..";
					break;
				case 2:
					dots = "...";
					break;
			}
			counter++;
			// The dots are passed as the format argument of the localized loading text.
			panel.lblProgress.text = string.Format(strLoading, dots);
			yield return new WaitForSeconds (waitTime);
		}

		// Reuses a TweenAlpha already on the panel or adds one; LoadingOnFinished destroys it, so
		// a completed fade leaves no tween behind.
		TweenAlpha ta = loadingPanel.GetComponent<TweenAlpha> ();
		if (ta == null) {
			ta = loadingPanel.gameObject.AddComponent<TweenAlpha> ();
		}
		ta.from = 1;
		ta.to = 0;
		ta.duration = 0.5f;
		// Ignoring time scale lets the fade run even while the game is paused.
		ta.ignoreTimeScale = true;
		ta.onFinished += LoadingOnFinished;
		ta.Play (true);
	}

	/// <summary>
	/// Runs when the fade ends: re-enables joystick input, hides the panel, unpauses (which also
	/// hides the ad) and removes the spent tween.
	/// </summary>
	public void LoadingOnFinished (UITweener tween)
	{
		easyJoystick.enable = true;
		NGUITools.SetActive (loadingPanel.gameObject, false);
		SetGamePause (false);
		Destroy (loadingPanel.GetComponent<TweenAlpha> ());
	}

	/// <summary>
	/// Resets the panel to opaque, blocks joystick input and starts the dot animation; the caller
	/// must later set loadingDone, or the panel stays up.
	/// </summary>
	public void showLoadingPanel ()
	{
		UIPanel p = loadingPanel.GetComponent<UIPanel> ();
		p.alpha = 1;

		loadingDone = false;
		easyJoystick.enable = false;
		NGUITools.SetActive (loadingPanel.gameObject, true);
		LoadingPanel l = loadingPanel.GetComponent<LoadingPanel> ();
		l.StartCoroutine (myLoadingScreen (0.5f, l));
	}

	private string strLoading = string.Empty;
	/*
	 * Initialization to level from the menu.
	 */

	void Start ()
	{
		// Must come before showLoadingPanel, because StartCoroutine runs the loading coroutine up
		// to its first yield at once and that step formats this text.
		strLoading = Localization.Localize ("Loading");
		showLoadingPanel ();

		// Any saved value other than POS_RIGHT, including an unset one, leaves the joystick at the
		// lower left.
		string currentConfig = SaveUtil.getString (Constants.SETTINGS_JOYSTICK_POS);
		var anchor = EasyJoystick.JoystickAnchor.LowerLeft;
		if (Constants.POS_RIGHT.Equals (currentConfig)) {
			anchor = EasyJoystick.JoystickAnchor.LowerRight;
		}
		easyJoystick.JoyAnchor = anchor;

		enemyList = new List<GameObject> ();

		currentEnemyCount = 0;
		numOfDestroyedEnemies = 0;
		numOfEnemies = 0;
		numOfFires = 0;
		numOfHits = 0;

		gameOver = false;

		btnAgain.SetActive (false);

		Session session = Util.GetSession ();
		if (session != null) {
			// groundGO is assigned only for these two campaigns, and the lines after this block
			// read its renderer.
			if (Constants.CAMP_ISLAND.Equals (session.SelectedCampaign)) {
				parkingParent.SetActive (false);
				groundGO = islandGround;
			} else if (Constants.CAMP_PARKING_LOT.Equals (session.SelectedCampaign)) {
				islandParent.SetActive (false);
				groundGO = parkingGround;
			}

			// Cell counts are the ground's size rounded down to whole units, e.g. a ground 20.6
			// wide and 15.2 deep gives col 20 and row 15.
			col = Mathf.FloorToInt (groundGO.renderer.bounds.size.x);
			row = Mathf.FloorToInt (groundGO.renderer.bounds.size.z);

			created = createGroundTiles ();

			// Hides the ground cell renderers, but the cells keep their TileInfo for placement.
			setLayerVisibility (false);

			// A selected level of 0 or less keeps the inspector value of currentLevel.
			if (session.SelectedLevel > 0) {
				currentLevel = session.SelectedLevel;
			}

			List<Tile> tiles = Util.getLevel (currentLevel, session.SelectedCampaign);
			createTilesFromList (tiles);
		}

		// The tutorial shows only on level 1 or below, and Update hides it on the first click.
		tutorialPanel.SetActive (currentLevel < 2);
		loadingDone = true;
	}

	/// <summary>
	/// Spawns a wave only when currentEnemyCount is 0: currentWaveLevel enemies at random
	/// whole-unit offsets from the ground's minimum corner. Each wave raises the next by one, up to
	/// 10; e.g. wave 3 spawns three tanks and sets the wave to 4.
	/// </summary>
	public void survivalMode ()
	{
		if (currentEnemyCount == 0) {
			for (int i = 0; i < currentWaveLevel; i++) {
				int rndX = UnityEngine.Random.Range (0, col);
				int rndY = UnityEngine.Random.Range (0, row);

				// Minimum x and z of the ground, measured from its own position, unlike
				// createGroundTiles, which uses the parent's position and a 2-unit margin.
				float xPos = (groundGO.transform.position.x - groundGO.renderer.bounds.size.x / 2f);
				float zPos = (groundGO.transform.position.z - groundGO.renderer.bounds.size.z / 2f);

				Vector3 loc = new Vector3 (xPos + rndX, yPos, zPos + rndY);
				Instantiate (Resources.Load ("Tank/BasicEnemy"), loc, Quaternion.identity);
				currentEnemyCount++;
			}

			currentWaveLevel++;
			if (currentWaveLevel > 10) {
				currentWaveLevel = 10;
			}
		}
	}

	void Update ()
	{
		// Escape toggles the pause menu; a click only dismisses the tutorial.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			btnBackClick ();
		} else if (Input.GetKeyDown (KeyCode.Mouse0)) {
			tutorialPanel.SetActive (false);
		}
	}

	/// <summary>
	/// Clears placed obstacles and rebuilds currentLevel. When getLevel returns null for that level
	/// it wraps to level 1, so Next after the last level starts over.
	/// </summary>
	public void loadLevel ()
	{
		resetTiles ();

		Session session = Util.GetSession ();
		List<Tile> tiles = Util.getLevel (currentLevel, session.SelectedCampaign);
		if (tiles == null) {
			currentLevel = 1;
			tiles = Util.getLevel (currentLevel, session.SelectedCampaign);
		}

		createTilesFromList (tiles);
	}

	/// <summary>
	/// Affects only the renderers of the generated ground cells, not the placed obstacles or the
	/// ground mesh.
	/// </summary>
	public void setLayerVisibility (bool visible)
	{

		foreach (GameObject go in groundTiles) {
			go.renderer.enabled = visible;
		}
	}

	/// <summary>
	/// For each ground cell, finds the level tile with the same x and y and spawns what its type
	/// names: "Start" places the player, "Enemy" and "Enemy2" spawn enemy tanks with different
	/// weapons, and any other type is loaded as a prefab of that name and becomes an obstacle.
	/// Cells with no matching tile stay empty. Any exception is logged and ends the pass early,
	/// leaving currentTileList unchanged.
	/// </summary>
	public void createTilesFromList (List<Tile> tiles)
	{
		try {

			if (tiles == null) {
				Debug.Log("tiles is null");
				return;
			}

			if (groundTiles == null) {
				Debug.Log("groundTiles is null");
				return;
			}

			foreach (GameObject go in groundTiles) {
				TileInfo info = go.GetComponent<TileInfo> ();
				// Linear search per cell; if two tiles share coordinates, the first in the list
				// wins.
				Tile t = tiles.Find (delegate(Tile item) {
					return item.x == info.tile.x && item.y == info.tile.y;
				});

				if (t != null) {
					Vector3 loc = go.transform.position;
					// Lifts the spawn point by 1/32 of the cell's height, e.g. 0.03125 for a cell
					// 1 unit tall.
					loc.y += go.renderer.bounds.size.y / 32f;

					int rotation = 0;
					TileButton tb = getTileButtonByType (t.type);
					// The TileButton lookup returns null for an unknown type, which gets no random
					// rotation.
					if (tb != null && tb.randomPos) {
						
						// The int overload excludes 4, so rotation is 0, 90, 180 or 270.
						int rnd = UnityEngine.Random.Range (0, 4);
						rotation = 90 * rnd;
					}

					if ("Start".Equals (t.type)) {
						// Skipped while a player exists; restartLevel clears player so the next
						// load spawns a new one.
						if (player == null) {
							loc.y = 0.3301618f;
							player = (GameObject)Instantiate (Resources.Load ("Tank/PlayerTank"), loc, Quaternion.identity);
						}
					} else if ("Enemy".Equals (t.type)) {
						// Enemies spawn 1 unit higher, and the computed rotation is not applied to
						// them.
						loc.y += 1f;

						GameObject fo = (GameObject)Instantiate (Resources.Load ("Tank/BasicEnemy"), loc, Quaternion.identity);
						enemyList.Add (fo);

						numOfEnemies++;

						BasicEnemyController bc = fo.GetComponent<BasicEnemyController> ();
						if (bc != null) {
							bc.gameLevel = currentLevel;  
							bc.bulletName = "PlaneRocket";
							bc.weaponName = "enemy_gun";
						}

					} else if ("Enemy2".Equals (t.type)) {
						loc.y += 1f;


						GameObject fo = (GameObject)Instantiate (Resources.Load ("Tank/BasicEnemy"), loc, Quaternion.identity);
						enemyList.Add (fo);

						numOfEnemies++;

						BasicEnemyController bc = fo.GetComponent<BasicEnemyController> ();
						if (bc != null) {
							bc.gameLevel = currentLevel;
							bc.bulletName = "BombBullet";
							bc.weaponName = "mortar_gun";
							// "Enemy2" differs from "Enemy" by its mortar weapon and by seeThrough
							// on both its controller and its radar child.
							bc.seeThrough = true;
						}
						RadarController r = fo.GetComponentInChildren<RadarController> ();
						if (r != null) {
							r.seeThrough = true;
						}

					} else {
						// A stored rotation of 0 or more overrides the random one; -1 means none
						// was saved.
						if (t.r > -1) {
							rotation = t.r;
						}

						Quaternion rot = Quaternion.Euler (0f, rotation, 0f);

						// The tile type doubles as the Resources path of the prefab, and the
						// spawned object is kept on the cell so resetTiles can remove it.
						info.tileGO = (GameObject)Instantiate (Resources.Load (t.type), loc, rot);
						info.tile.type = t.type;
						info.tileGO.transform.parent = obstacles.transform;

						// Must follow the Instantiate, since it reads the new object's collider
						// bounds.
						addToFindPath (info);
					}

				}
			}

			currentTileList = tiles;
		} catch (Exception e) {
			Debug.Log (e);
		}
	}

	/// <summary>
	/// Asks the active A* graph to rescan the bounds of the obstacle's solid collider, or of its
	/// first child's when the root has none or only a trigger, so paths go around it. The fallback
	/// requires the object to have at least one child.
	/// </summary>
	public void addToFindPath (TileInfo info)
	{
		if (info.tileGO.collider != null && !info.tileGO.collider.isTrigger) {
			Bounds b = info.tileGO.collider.bounds;

			Pathfinding.GraphUpdateObject guo = new Pathfinding.GraphUpdateObject (b);
			AstarPath.active.UpdateGraphs (guo);

		} else {
			Transform t = info.tileGO.transform.GetChild (0);
			if (t.collider != null && !t.collider.isTrigger) {
				Bounds b = t.collider.bounds;
				Pathfinding.GraphUpdateObject guo = new Pathfinding.GraphUpdateObject (b);
				AstarPath.active.UpdateGraphs (guo);
			}
		}
	}

	/// <summary>
	/// Spawns a row by col grid of "Tile" prefabs one unit apart, starting at the ground parent's
	/// position minus half of the ground size less a 2-unit margin; e.g. a ground 20 wide centred
	/// at x 0 gives a first column at x -9. It stores that origin and the reduced size on the
	/// session. Index i (along z) goes into tile.x and j (along x) into tile.y. It always returns
	/// true.
	/// </summary>
	public bool createGroundTiles ()
	{
		float x = groundGO.transform.parent.position.x - ((groundGO.renderer.bounds.size.x - 2f) / 2f);
		float z = groundGO.transform.parent.position.z - ((groundGO.renderer.bounds.size.z - 2f) / 2f);
		Session session = Util.GetSession();
		if (session != null) {
			session.groundX = x;
			session.groundZ = z;
			session.sizeX = groundGO.renderer.bounds.size.x - 2f;
			session.sizeZ = groundGO.renderer.bounds.size.z - 2f;
		}
		for (int i = 0; i < row; i++) {
			for (int j = 0; j < col; j++) {

				Vector3 pos = new Vector3 (x + j * tileDistance, 0f, z + i * tileDistance);
				GameObject po = (GameObject)Instantiate (Resources.Load ("Tile"), pos, q);
				po.transform.parent = tilesParent.transform;
				TileInfo info = po.GetComponent<TileInfo> ();
				info.tile = new Tile ();
				info.tile.x = i;
				info.tile.y = j;
				groundTiles.Add (po);
			}
		}
		return true;
	}

	/// <summary>
	/// Destroys every placed obstacle and asks A* to rescan the area its solid collider covered,
	/// with the bounds read before the destroy. Cells without such a collider pass an empty default
	/// Bounds.
	/// </summary>
	public void resetTiles ()
	{

		foreach (GameObject go in groundTiles) {
			Bounds b = new Bounds ();
			TileInfo info = go.GetComponent<TileInfo> ();
			if (info.tileGO != null) {
				if (info.tileGO.collider != null && !info.tileGO.collider.isTrigger) {
					b = info.tileGO.collider.bounds;

				} else {
					Transform t = info.tileGO.transform.GetChild (0);
					if (t.collider != null && !t.collider.isTrigger) {
						b = t.collider.bounds;
					}
				}
			}


			
			DestroyObject (info.tileGO);
			
			Pathfinding.GraphUpdateObject guo = new Pathfinding.GraphUpdateObject (b);
			AstarPath.active.UpdateGraphs (guo, 0);
		}
	}

	/// <summary>
	/// Linear search through TileUtil.tileButtons by type name, returning null when none matches;
	/// type must not be null, since Equals is called on it.
	/// </summary>
	public TileButton getTileButtonByType (string type)
	{
		foreach (TileButton tb in TileUtil.tileButtons) {
			if (type.Equals (tb.type)) {
				return tb;
			}
		}

		return null;
	}

	//looks up for the element in the memory
	public bool checkUnwalkable (int x, int y)
	{
		// Coordinates (3, 7) give the key "3-7".
		return dictionary.ContainsKey (x + "-" + y);
	}

	/// <summary>
	/// Picks random cells until checkUnwalkable reports one as free, then spawns a player tank
	/// there at the same offsets survivalMode uses; unlike createTilesFromList, it does not store
	/// the tank in player.
	/// </summary>
	public void instantiatePlayer ()
	{
		int x = 1;
		int y = 1;

		bool tryAgain = true;
		while (tryAgain) {
			x = UnityEngine.Random.Range (0, col);
			y = UnityEngine.Random.Range (0, row);
			tryAgain = checkUnwalkable (x, y);
		}

		float xPos = (groundGO.transform.position.x - groundGO.renderer.bounds.size.x / 2f);
		float zPos = (groundGO.transform.position.z - groundGO.renderer.bounds.size.z / 2f);
		Vector3 loc = new Vector3 (xPos + x, yPos, zPos + y);
		Instantiate (Resources.Load ("Tank/PlayerTank"), loc, Quaternion.identity);
	}

	/// <summary>
	/// The static gameOver flag blocks btnBackClick until restartLevel clears it, and pausing here
	/// also shows the ad.
	/// </summary>
	public void doGameOver ()
	{
		gameOver = true;
		SetGamePause (true);
		showGameOverScreen (true);
	}

	/// <summary>
	/// Plays the tween forward when show is false.
	/// </summary>
	private void showPanelTop (bool show)
	{
		TweenPosition tp = panelTop.GetComponent<TweenPosition> ();
		tp.enabled = true;
		tp.Play (!show);
	}

	/// <summary>
	/// Counts the score label up in steps of inc, filling stars as the shown value passes two and
	/// three, then saves progress on a win and re-enables both result buttons. For example, a score
	/// of 60 shows 0, 25, 50, then 60, and the loop stops at 85.
	/// </summary>
	IEnumerator WaitAndCallback (float waitTime, int score, float two, float three, int maxBonus, bool playerDead)
	{
		int currentScore = 0;
		if (!playerDead) {
			star1.spriteName = Constants.YILDIZ_DOLU;
		}
		lblGoldPoint.text = "...";
		
		float prevScale = Time.timeScale;
		int inc = 25;
		// A timeScale of exactly 0, as doGameOver leaves it, would stall WaitForSeconds, so scaled
		// time is slowed nearly to a stop instead and restored afterwards.
		Time.timeScale = 0.0000001f;
		while (currentScore < score + inc) {
			// Scaled time advances at timeScale per real second, so this makes each wait last
			// about waitTime in real time.
			yield return new WaitForSeconds (waitTime * Time.timeScale);
			currentScore = Mathf.Min (currentScore, score);
			lblScorePoint.text = currentScore.ToString ();

			// The stars come from the score already shown; the last step shows the final score.
			if (currentScore > three) {
				star2.spriteName = Constants.YILDIZ_DOLU;
				star3.spriteName = Constants.YILDIZ_DOLU;
			} else if (currentScore > two) {
				star2.spriteName = Constants.YILDIZ_DOLU;
			}

			currentScore += inc;
		}

		int curTot = 0;
		if (!playerDead) {
			Session se = Util.GetSession();
			// The star count is read back from the sprites: three if star3 is filled, else two if
			// star2 is, else one.
			int stars = Constants.YILDIZ_DOLU.Equals(star3.spriteName) ? 3 : Constants.YILDIZ_DOLU.Equals(star2.spriteName) ? 2 : 1;
			curTot = SaveUtil.SaveProgress(se.SelectedCampaign, currentLevel, score, stars, maxBonus);
		}
		lblScorePoint.text = score.ToString ();
		// A positive total gets a leading plus; after a loss curTot stays 0 and "0" is shown.
		lblGoldPoint.text = curTot > 0 ? "+" + curTot : curTot.ToString();
		Time.timeScale = prevScale;

		uiBtnNext.isEnabled = true;
		uiBtnAgain.isEnabled = true;
	}

	/// <summary>
	/// Builds the score from survival, hit ratio, enemies destroyed and remaining health, and a
	/// maximum from the same weights with full health and every enemy destroyed; the star
	/// thresholds are 80% and 90% of that maximum. For example, level 2, 5 hits from 10 fires, 3 of
	/// 4 enemies destroyed and health 0.8 give 200+150+300+800 = 1450 against 1750. That passes
	/// 1400 but not 1575, so the result is two stars.
	/// </summary>
	public void calculateScore (bool playerDead)
	{
		int alive = playerDead ? 0 : 1;
		// With no shots fired the ratio is 0, so there is no division by zero.
		float hitRat = numOfFires > 0 ? numOfHits * 1.0f / numOfFires : 0;

		int levelRat = 100;
		int hitRatRat = 300;
		int enemiesRat = 100;
		int healthRat = 1000;

		float healthRatio = 0;
		if (player != null) {
			Health h = player.GetComponent<Health> ();
			if (h != null) {
				healthRatio = h.getRatio ();
			}
		}

		// alive is 0 after a loss, which drops the level part.
		int level_score = currentLevel * alive * levelRat;
		int hit_score = Mathf.RoundToInt (hitRat * hitRatRat);
		int enemy_score = numOfDestroyedEnemies * enemiesRat;
		int health_score = Mathf.RoundToInt (healthRatio * healthRat);

		// Uses the actual hit_score, so accuracy counts the same in both totals.
		int totalBonusScore = currentLevel * levelRat + hit_score + numOfEnemies * enemiesRat + healthRat;

		float two = totalBonusScore * 80.0f / 100.0f;
		float three = totalBonusScore * 90.0f / 100.0f;
		int total_score = level_score + hit_score + enemy_score + health_score;
		StartCoroutine (WaitAndCallback (0.01f, total_score, two, three, totalBonusScore, playerDead));
	}

	/// <summary>
	/// Toggles the joystick, empties all three stars and tweens the middle panel in or out. When
	/// showing, it picks the title and button from whether the player still has health, then starts
	/// the score count. If "Panel Middle" is not found, only the joystick changes.
	/// </summary>
	public void showGameOverScreen (bool show)
	{
		GameUtil.activateJoystick (joystickGO, !show);

		GameObject panel = GameObject.Find ("Panel Middle");
		if (panel != null) {
			star1.spriteName = Constants.YILDIZ_BOS;
			star2.spriteName = Constants.YILDIZ_BOS;
			star3.spriteName = Constants.YILDIZ_BOS;

			TweenPosition tp = panel.GetComponent<TweenPosition> ();
			tp.enabled = true;
			tp.Play (show);

			// showPanelTop inverts its argument, so the top panel tweens in the same direction as
			// the middle panel.
			showPanelTop (!show);

			if (show) {
				panel.SetActive (true);
				UIPanel p = panel.GetComponent<UIPanel> ();
				p.enabled = true;
				// A missing player or Health component counts as dead.
				bool playerDead = true;
				if (player != null) {
					Health hp = player.GetComponent<Health> ();
					if (hp != null && hp.GetHealth () > 0) {
						playerDead = false;
					}
				}

				uiBtnNext.isEnabled = true;
				uiBtnAgain.isEnabled = true;

				// The offered button stays disabled until WaitAndCallback finishes counting and
				// re-enables both.
				if (playerDead) {
					lblTitle.text = GameUtil.localize ("Mission Failed");
					lblTitle.color = Color.red;
					btnAgain.SetActive (true);
					btnNext.SetActive (false);

					//disable again button
					uiBtnAgain.isEnabled = false;
				} else {
					lblTitle.text = GameUtil.localize ("Mission Completed");
					lblTitle.color = Color.green;
					btnAgain.SetActive (false);
					btnNext.SetActive (true);

					//disable next button
					uiBtnNext.isEnabled = false;
				}

				calculateScore (playerDead);
			}
		}
	}

	public void btnBackClick ()
	{
		if (!gameOver) {
			// The pause state is read before toggling: when paused, the joystick returns, the
			// bottom panel tweens back and the game resumes, and otherwise the reverse happens.
			bool visible = IsGamePaused ();


			GameUtil.activateJoystick (joystickGO, visible);

			// Uses the flag before SetGamePause flips it, so the back button is visible during
			// play and hidden while the pause menu is open.
			btnBack.SetActive (gamePaused);

			TweenPosition tp1 = panelBottom.GetComponent<TweenPosition> ();
			tp1.enabled = true;
			tp1.Play (!visible);

			TweenScale ts1 = panelBottom.GetComponent<TweenScale> ();
			ts1.enabled = true;
			ts1.Play (!visible);

			SetGamePause (!visible);
		}
	}

	public void btnMainMenuClick ()
	{
		Application.LoadLevelAsync ("main-menu-ngui");
	}

	/// <summary>
	/// Removes the player, listed enemies and everything under junks, hides the result screen and
	/// unpauses; placed obstacles are left for resetTiles in loadLevel.
	/// </summary>
	public void restartLevel ()
	{
		if (player != null) {
			Destroy (player);
			player = null;
		}

		if (enemyList != null) {
			foreach (GameObject enemy in enemyList) {
				if (enemy != null) {
					Destroy (enemy);
				}
			}
			enemyList.Clear ();
		}
		
		if (junks != null) {
			foreach (Transform junk in junks.transform) {
				Destroy (junk.gameObject);
			}
		}

		showGameOverScreen (false);
		gameOver = false;
		SetGamePause (false);
		numOfDestroyedEnemies = 0;
		numOfEnemies = 0;
		numOfFires = 0;
		numOfHits = 0;
	}

	public void btnNextClick ()
	{
		showLoadingPanel ();
		loadingPanel.StartCoroutine (CallBackNext (0.5f));
	}

	public void btnAgainClick ()
	{
		showLoadingPanel ();
		loadingPanel.StartCoroutine (CallBackAgain (0.5f));
	}

	public void btnRetryClick ()
	{
		showLoadingPanel ();
		loadingPanel.StartCoroutine (CallBackRetry (0.5f));
	}

	/// <summary>
	/// Waits so the loading panel shows first, rebuilds the level, then sets loadingDone so
	/// myLoadingScreen fades out.
	/// </summary>
	IEnumerator CallBackNext (float waitTime)
	{
		yield return new WaitForSeconds (waitTime * Time.timeScale);
		restartLevel ();
		// Incremented before loadLevel so the next level is fetched.
		currentLevel++;
		loadLevel ();
		loadingDone = true;
	}

	IEnumerator CallBackRetry (float waitTime)
	{
		yield return new WaitForSeconds (waitTime * Time.timeScale);
		// Runs the same pause toggle as Escape, so a retry from the pause menu also restores the
		// joystick and bottom panel.
		btnBackClick ();
		restartLevel ();
		loadLevel ();
		loadingDone = true;
	}

	IEnumerator CallBackAgain (float waitTime)
	{
		yield return new WaitForSeconds (waitTime * Time.timeScale);
		restartLevel ();
		loadLevel ();
		loadingDone = true;
	}
}
