/*
 * Checks the game's scripts one job at a time: each test builds the smallest scene that job needs,
 * steps Engine.Frame, then reads what was saved in PlayerPrefs, flashed through ScoreFlash, drawn
 * as GUI labels or set on objects. Helpers build the shared pieces: a typed login screen, tagged
 * objects, an attack scene, a walking player and an XP pickup under the profile "P". Where Program
 * has a builder, the tests use it, so the game run and the tests wire the scripts the same way.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs on the stand-in engine; each test starts on an empty level with nothing saved.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		// xUnit makes a new instance for each test, so this runs before every one; LoadLevel
		// destroys the objects that are not kept, and the static state it leaves alone (saves,
		// flashes, the quit flag, the press) is cleared by hand. Time.time keeps running across
		// tests, and waits count from when they start.
		Application.LoadLevel(0);
		Application.isQuitting = false;
		PlayerPrefs.DeleteAll();
		ScoreFlash.pushed.Clear();
		Input.leftButtonPressed = false;
	}

	static void Frames(int count, float seconds = 0.1f)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(seconds);
	}

	static LevelManagerLogin Typed(string name)
	{
		var login = Program.LoginScreen(name);
		// One frame runs the login manager's Start, as the scene would before a click.
		Engine.Frame(0.1f);
		return login;
	}

	static GameObject Tagged(string name, string tag)
	{
		return new GameObject(name) { tag = tag };
	}

	[Fact]
	public void CreateLoginSavesANewNameAndLoadsTheLevel()
	{
		var login = Typed("Alice");
		login.CreateLogin(1);
		Assert.Equal("Name Successfully Created", login.errorMessageText.text);
		Assert.Equal(login.successfulTextColor, login.errorMessageText.color);
		// A created name is saved as a key holding itself, the same form
		// CheckLoginAcceptsASavedName saves in advance.
		Assert.Equal("Alice", PlayerPrefs.GetString("Alice"));
		Assert.Equal("Alice", PlayerPrefs.GetString("Player Name"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void CreateLoginRefusesAUsedOrBlankName()
	{
		PlayerPrefs.SetString("Alice", "Alice");
		var login = Typed("Alice");
		login.CreateLogin(1);
		Assert.Equal("The name Alice is already being used, please choose another name.", login.errorMessageText.text);
		login.playerNameText.text = "";
		Engine.Frame(0.1f);
		login.CreateLogin(1);
		Assert.Equal("You cannot have a blank name.", login.errorMessageText.text);
		Assert.Equal(login.errorTextColor, login.errorMessageText.color);
		Assert.Equal(0, Application.loadedLevel);
		// No create succeeded, so the key is missing and GetString reads the empty default.
		Assert.Equal("", PlayerPrefs.GetString("Player Name"));
	}

	[Fact]
	public void CheckLoginAcceptsASavedName()
	{
		PlayerPrefs.SetString("Alice", "Alice");
		var login = Typed("Alice");
		login.CheckLogin(2);
		Assert.Equal("Login Successful", login.errorMessageText.text);
		Assert.Equal(login.successfulTextColor, login.errorMessageText.color);
		Assert.Equal("Alice", PlayerPrefs.GetString("Player Name"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void CheckLoginRefusesAnUnknownOrBlankName()
	{
		// A blank name gets the same message as an unknown one; each pass builds a new screen, and
		// the level stays 0 throughout.
		foreach (var name in new[] { "Bob", "" })
		{
			var login = Typed(name);
			login.CheckLogin(2);
			Assert.Equal("Cannot Find Player Login Name", login.errorMessageText.text);
			Assert.Equal(login.errorTextColor, login.errorMessageText.color);
			Assert.Equal(0, Application.loadedLevel);
		}
	}

	[Fact]
	public void QuitOnlyOnOne()
	{
		var login = Typed("Alice");
		login.Quit(2);
		Assert.False(Application.isQuitting);
		login.Quit(1);
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void LoadLevelLoadsByIndex()
	{
		var left = new GameObject("Left");
		new GameObject("Level Manager").AddComponent<LevelManager>().LoadLevel(3);
		Assert.Equal(3, Application.loadedLevel);
		// Destroy only flags the object, so the implicit bool conversion, not a null check, shows
		// it is gone.
		Assert.False(left);
	}

	[Fact]
	public void SavedestroyKeepsItsObject()
	{
		var kept = new GameObject("Music");
		kept.AddComponent<savedestroy>();
		Application.LoadLevel(1);
		Assert.Same(kept, GameObject.Find("Music"));
		// A kept object would survive the next test's LoadLevel(0), so it is destroyed here to
		// leave that test an empty level.
		Object.Destroy(kept);
	}

	[Fact]
	public void ScoreManagerDrawsTheSavedCounts()
	{
		// These are saved as floats: PlayerPrefs reads a value only as the type it was saved as,
		// so GetInt would read 0.
		PlayerPrefs.SetFloat("HeadShots", 3);
		PlayerPrefs.SetFloat("BodyShots", 4);
		PlayerPrefs.SetFloat("TotallKills", 2);
		PlayerPrefs.SetFloat("BulletsUsed", 9);
		PlayerPrefs.SetFloat("Trapsfound", 1);
		Tagged("ScoreManager", "ScoreManager").AddComponent<ScoreManager>();
		// Start and OnGUI run in the same frame, after the labels are cleared, so one frame draws
		// exactly these five.
		Engine.Frame(0.1f);
		Assert.Equal(new[] { "HEADSHOTS 3", "BODYSHOTS 4", "KILLS 2", "BULLETS FIRED 9", "JUNGLE TRAPS FOUND 1" }, GUI.labels);
	}

	[Fact]
	public void ScoreObjectsCountAfterAFifthOfASecond()
	{
		Tagged("ScoreManager", "ScoreManager").AddComponent<ScoreManager>();
		var hits = new GameObject("Hits");
		hits.AddComponent<ADDDBULLETSUSED>();
		hits.AddComponent<Addhdshotscore>();
		hits.AddComponent<Addbodyshotscore>();
		hits.AddComponent<ADDKILLSCORE>();
		hits.AddComponent<ADDSCORE>();
		hits.AddComponent<ADDSCORE1>();
		hits.AddComponent<ADDTRAPFOUND>();
		Engine.Frame(0.1f);
		// After one frame only the flash has happened; nothing is stored until the wait ends.
		Assert.Empty(PlayerPrefs.all);
		Assert.Equal(new[] { "!!HEADSHOT!!" }, ScoreFlash.pushed);
		// A coroutine resumes only on a later frame once Time.time reaches its wake time; two
		// 0.1-second frames would land right on 0.2, where float rounding can fall short, so three
		// are run.
		Frames(3);
		Assert.Equal(352f, PlayerPrefs.GetFloat("HeadShots"));
		Assert.Equal(2f, PlayerPrefs.GetFloat("BodyShots"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("TotallKills"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("BulletsUsed"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("Trapsfound"));
	}

	[Fact]
	public void ScoreObjectDestroyedEarlyAddsNothing()
	{
		Tagged("ScoreManager", "ScoreManager").AddComponent<ScoreManager>();
		var kill = new GameObject("Kill");
		kill.AddComponent<ADDKILLSCORE>();
		Engine.Frame(0.1f);
		// Frame drops a routine whose owner is destroyed without resuming it, so the wait never
		// ends in a save.
		Object.Destroy(kill);
		Frames(3);
		Assert.Equal(0f, PlayerPrefs.GetFloat("TotallKills"));
	}

	[Fact]
	public void UnlockLevelsFlashesAndAddsToTheSavedCount()
	{
		PlayerPrefs.SetInt("LevelsUnlocked", 2);
		Tagged("UnlockManager", "UnlockManager").AddComponent<UnlockManager>();
		new GameObject("Unlock").AddComponent<ADDunlockLevels>();
		Engine.Frame(0.1f);
		Assert.Equal(new[] { "!!HARDCORE MODE UNLOCKED!!", "!!BONUS LEVEL UNLOCKED!!" }, ScoreFlash.pushed);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	static GameObject AttackScene()
	{
		Tagged("ScoreManager", "ScoreManager").AddComponent<ScoreManager>();
		var effect = Program.Prefab("Death Effect");
		effect.AddComponent<ADDKILLSCORE>();
		new GameObject("Camera").AddComponent<Attack>().deathEffect = effect;
		return Program.Placed("Enemy", 3, 4);
	}

	[Fact]
	public void ClickOnEnemySpawnsTheEffectAndDestroysIt()
	{
		AttackScene();
		// Picking ignores z, so the mouse at (3,4) hits the enemy at z 10; the effect's copy takes
		// the enemy's position, starts a frame later and then waits before counting, hence five
		// frames.
		Input.mousePosition = new Vector3(3, 4, 0);
		Input.leftButtonPressed = true;
		Frames(5);
		Assert.Null(GameObject.Find("Enemy"));
		Assert.Equal(new Vector3(3, 4, 10), GameObject.Find("Death Effect(Clone)").transform.position);
		Assert.Equal(1f, PlayerPrefs.GetFloat("TotallKills"));
	}

	[Fact]
	public void AttackIgnoresOtherCollidersAndNoClick()
	{
		var enemy = AttackScene();
		Program.Placed("Rock", 8, 4);
		Input.mousePosition = new Vector3(3, 4, 0);
		// Hovering over the enemy without a press leaves it alone.
		Engine.Frame(0.1f);
		Input.mousePosition = new Vector3(8, 4, 0);
		Input.leftButtonPressed = true;
		// The press lands on the rock and counts only in the first of these two frames.
		Frames(2);
		Assert.True(enemy);
		Assert.NotNull(GameObject.Find("Rock"));
		Assert.Null(GameObject.Find("Death Effect(Clone)"));
	}

	[Fact]
	public void ColorOnMouseOverTurnsRedThenWhite()
	{
		var target = Program.Placed("Target", 1, 1);
		target.AddComponent<Renderer>();
		target.AddComponent<ColorOnMouseOver>();
		var material = target.GetComponent<Renderer>().material;
		Input.mousePosition = new Vector3(1, 1, 0);
		Engine.Frame(0.1f);
		Assert.Equal(Color.red, material.color);
		// OnMouseExit is sent once the picked collider changes, which turns the colour back.
		Input.mousePosition = new Vector3(5, 5, 0);
		Engine.Frame(0.1f);
		Assert.Equal(Color.white, material.color);
	}

	[Fact]
	public void DistanceTravelledAddsToTheSavedTotal()
	{
		PlayerPrefs.SetFloat("distanceScore", 100);
		var walker = new GameObject("Walker");
		var distance = walker.AddComponent<DistanceTravelled>();
		distance.mySkin = new GUISkin();
		walker.transform.position = new Vector3(0, 27, 0);
		Engine.Frame(0.1f);
		// The 27 units moved from the origin are added to the saved 100.
		Assert.Equal(127f, PlayerPrefs.GetFloat("distanceScore"));
		Assert.Equal(new[] { "Miles Traveled:", "13" }, GUI.labels);
		// Delete is expected to clear every saved value, not only the distance.
		distance.Delete();
		Assert.Empty(PlayerPrefs.all);
	}

	static GameObject Walker(float speed, bool grounded)
	{
		var player = new GameObject("Player");
		var controller = player.AddComponent<CharacterController>();
		controller.isGrounded = grounded;
		controller.velocity = new Vector3(speed, 0, 0);
		// No AudioSource is added here; the tests read the one FootStep is expected to bring.
		player.AddComponent<FootStep>().ground = new[] { new AudioClip { name = "Step" } };
		return player;
	}

	static void Hit(GameObject player, string tag)
	{
		player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = Tagged("Floor", tag) });
	}

	[Fact]
	public void FootStepPlaysAGroundClipThenWaits()
	{
		var player = Walker(6, true);
		Hit(player, "Ground");
		Hit(player, "Ground");
		var audio = player.GetComponent<AudioSource>();
		// Two hits in a row play one clip, at volume 0.1, because the second falls inside
		// FootStep's wait.
		Assert.Equal(new[] { "Step" }, audio.played.ConvertAll(c => c.name));
		Assert.Equal(0.1f, audio.volume);
		Frames(5);
		Hit(player, "Untagged");
		Assert.Equal(2, audio.played.Count);
	}

	[Fact]
	public void FootStepNeedsGroundSpeedAndFooting()
	{
		var cases = new[] { Walker(5, true), Walker(7, true), Walker(6, false) };
		foreach (var player in cases)
			Hit(player, "Ground");
		// The first walker is replaced by one with the right speed and footing that hits a Wall,
		// so each case fails on one condition only.
		Hit(cases[0] = Walker(6, true), "Wall");
		foreach (var player in cases)
			Assert.Empty(player.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void RunAnimationSwivelsForThePlayerOnly()
	{
		var chair = new GameObject("Chair");
		var animation = chair.AddComponent<Animation>();
		chair.AddComponent<RunAnimation>();
		// Component.tag reads the collider's object, so only the Player-tagged hit counts.
		chair.SendMessage("OnTriggerEnter", Tagged("Enemy", "Enemy").AddComponent<Collider>());
		Assert.False(animation.IsPlaying("Chairswivel"));
		chair.SendMessage("OnTriggerEnter", Tagged("Player", "Player").AddComponent<Collider>());
		Assert.True(animation.IsPlaying("Chairswivel"));
	}

	[Fact]
	public void OrbitorTurnsAboutUpThenForward()
	{
		var moon = new GameObject("Moon");
		moon.transform.position = new Vector3(10, 10, 0);
		var orbit = moon.AddComponent<orbitor>();
		orbit.target = new GameObject("Planet").transform;
		// A 90-degree turn about up takes (10,10,0) to (0,10,-10), and 90 about forward then gives
		// (-10,0,-10); the tolerance covers cos 90° not being exactly 0 in floating point.
		orbit.degrees = 90;
		Engine.Frame(0.1f);
		var p = moon.transform.position;
		Assert.Equal(new[] { -10f, 0f, -10f }, new[] { p.x, p.y, p.z }, (a, b) => System.Math.Abs(a - b) < 1e-3);
	}

	static OnyxAddXpSystem Xp(int mode)
	{
		// The tests read every XP key with the profile name in front, so "P" gives "PXP"; 50 is
		// pending before the pickup runs.
		PlayerPrefs.SetString("Player Name", "P");
		PlayerPrefs.SetInt("PXP", 50);
		var xp = new GameObject("Player").AddComponent<OnyxAddXpSystem>();
		xp.xpNumberConverter = mode;
		xp.TagName = "Orb";
		Engine.Frame(0.1f);
		return xp;
	}

	[Fact]
	public void AddXpOnStartSavesUnderTheProfile()
	{
		Xp(1);
		Engine.Frame(0.1f);
		// Mode 1 adds on Start: 50 becomes 150.
		Assert.Equal(150, PlayerPrefs.GetInt("PXP"));
	}

	[Fact]
	public void AddXpOnTriggerOrCollisionOnceAndOnlyForTheTag()
	{
		var trigger = Xp(2);
		trigger.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Tagged("Orb", "Orb") });
		trigger.gameObject.SendMessage("OnTriggerEnter", Tagged("Rock", "Rock").AddComponent<Collider>());
		Engine.Frame(0.1f);
		Assert.Equal(50, PlayerPrefs.GetInt("PXP"));
		for (int i = 0; i < 2; i++)
			trigger.gameObject.SendMessage("OnTriggerEnter", Tagged("Orb", "Orb").AddComponent<Collider>());
		Engine.Frame(0.1f);
		Assert.Equal(150, PlayerPrefs.GetInt("PXP"));
		// The trigger object is destroyed so its handlers drop out before the collision mode is
		// checked on a new object of the same name.
		Object.Destroy(trigger.gameObject);
		var collision = Xp(3);
		collision.gameObject.SendMessage("OnTriggerEnter", Tagged("Orb", "Orb").AddComponent<Collider>());
		collision.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Tagged("Rock", "Rock") });
		for (int i = 0; i < 2; i++)
			collision.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Tagged("Orb", "Orb") });
		Engine.Frame(0.1f);
		Assert.Equal(150, PlayerPrefs.GetInt("PXP"));
	}

	[Fact]
	public void AddXpFromSeveralObjectsAddsUp()
	{
		var first = Xp(2);
		var second = new GameObject("Pickup").AddComponent<OnyxAddXpSystem>();
		second.xpNumberConverter = 2;
		second.TagName = "Orb";
		Engine.Frame(0.1f);
		foreach (var xp in new[] { first, second })
			xp.gameObject.SendMessage("OnTriggerEnter", Tagged("Orb", "Orb").AddComponent<Collider>());
		Frames(2);
		// Both pickups add to the same key: 50 plus 100 twice gives 250.
		Assert.Equal(250, PlayerPrefs.GetInt("PXP"));
	}

	[Fact]
	public void XpBarReportsAMissingName()
	{
		var onyx = Program.XpScreen();
		Engine.Frame(0.25f);
		Assert.Equal("Failed to load player's data. Make sure you are signed in with a valid name.", onyx.playerNameText.text);
	}

	[Fact]
	public void XpBarTakesPendingXpAndLevelsUp()
	{
		PlayerPrefs.SetString("Player Name", "P");
		PlayerPrefs.SetInt("PXP", 1500);
		var onyx = Program.XpScreen();
		Frames(3, 0.25f);
		// Level 1 needs 1400; after three quarter-second frames the bar still shows 0 XP and fills
		// as later frames pass.
		Assert.Equal(1400, PlayerPrefs.GetInt("PXP To Level Up"));
		Assert.Equal(0f, onyx.visibleXp);
		Frames(2, 0.25f);
		Assert.Equal(100f, onyx.visibleXp);
		Frames(30, 0.25f);
		Assert.Equal(2, PlayerPrefs.GetInt("PLevel"));
		Assert.Equal(3, PlayerPrefs.GetInt("PNext Level"));
		Assert.Equal(1960, PlayerPrefs.GetInt("PXP To Level Up"));
		Assert.Equal(0, PlayerPrefs.GetInt("PXP"));
		Assert.Equal(100, PlayerPrefs.GetInt("PTotal XP"));
		Assert.Equal("2", onyx.playerLevelText.text);
		// 1860 is the 1960 needed for level 3, less the 100 carried over.
		Assert.Equal("1860 XP", onyx.xPToLevelUpText.text);
		Assert.Equal("Emblem 2", onyx.currentEmblem.sprite.name);
		Assert.Equal("Emblem 3", onyx.nextLevelEmblem.sprite.name);
	}

	[Fact]
	public void ResetStatsPutsTheProfileBackToLevelOne()
	{
		PlayerPrefs.SetString("Player Name", "P");
		PlayerPrefs.SetInt("PXP", 1500);
		var onyx = Program.XpScreen();
		Frames(35, 0.25f);
		// The reset flag is held for one frame and then cleared.
		onyx.resetStats = true;
		Engine.Frame(0.25f);
		onyx.resetStats = false;
		Engine.Frame(0.25f);
		Assert.Equal(1, PlayerPrefs.GetInt("PLevel"));
		Assert.Equal(1400, PlayerPrefs.GetInt("PXP To Level Up"));
		Assert.Equal(0, PlayerPrefs.GetInt("PTotal XP"));
		Assert.Equal("1", onyx.playerLevelText.text);
	}

	[Fact]
	public void LevelDisplayShowsTheSavedLevel()
	{
		PlayerPrefs.SetString("Player Name", "P");
		PlayerPrefs.SetInt("PLevel", 3);
		var display = Program.LevelDisplay(new GameObject("Display"));
		Engine.Frame(0.1f);
		Assert.Equal("3", display.playerLevelText.text);
		Assert.Equal("P", display.playerNameText.text);
		// Level 3 shows the third sprite in the list.
		Assert.Equal("Emblem 3", display.playerEmblem.sprite.name);
	}

	[Fact]
	public void LevelDisplayShowsLevelOneWhenNoneIsSaved()
	{
		var display = Program.LevelDisplay(new GameObject("Display"));
		Engine.Frame(0.1f);
		Assert.Equal("1", display.playerLevelText.text);
		Assert.Equal("Emblem 1", display.playerEmblem.sprite.name);
	}
}
