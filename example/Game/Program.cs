/*
 * Runs the game's scripts through three scenes in turn: the login screen, whose create call loads
 * level 1; the play level built in Game, whose level manager loads level 2; and the XP screen
 * built in XpLevel. Each scene is wired in code and moved on with Engine.Frame, with Input set and
 * collision messages sent by hand between frames. Level loads destroy only objects, so what
 * PlayerPrefs holds, such as the XP earned in Game, carries on into the next scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game's scripts on the stand-in engine: builds each level's scene in
/// code, with the fields an inspector would set and blank named placeholders for art, runs its
/// frames and prints what the scripts write, draw and save.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		var login = LoginScreen(args.Length > 0 ? args[0] : "Player1");
		// The frame gives the new login manager its Start before any button call, as in a running
		// scene.
		Engine.Frame(0.1f);
		// Nothing is saved yet, so the tests expect this log-in to fail; the create then finds the
		// name free, saves it as "Player Name" and loads level 1.
		login.CheckLogin(1);
		Console.WriteLine("Log in: " + login.errorMessageText.text);
		login.CreateLogin(1);
		// The login objects are destroyed by now, but Destroy only flags them, so their text can
		// still be read.
		Console.WriteLine("Create: " + login.errorMessageText.text);
		Game();
		XpLevel();
		// Quit(1) is the call the tests show setting isQuitting; that only sets a flag, so Main
		// carries on.
		new GameObject("Quit Button").AddComponent<LevelManagerLogin>().Quit(1);
		Console.WriteLine("quitting: " + Application.isQuitting + "; saved:");
		foreach (var pair in PlayerPrefs.all)
			Console.WriteLine("  " + pair.Key + " = " + pair.Value);
	}

	/// <summary>
	/// Level 0: the login manager with its name field, typed in, and its message text.
	/// </summary>
	public static LevelManagerLogin LoginScreen(string name)
	{
		var login = new GameObject("Login").AddComponent<LevelManagerLogin>();
		login.playerNameText = Ui<InputField>("Name Field");
		login.playerNameText.text = name;
		login.errorMessageText = Ui<Text>("Message");
		login.errorTextColor = Color.red;
		login.successfulTextColor = new Color(0, 1, 0);
		return login;
	}

	static void Game()
	{
		Console.WriteLine("== level " + Application.loadedLevel);
		new GameObject("ScoreManager") { tag = "ScoreManager" }.AddComponent<ScoreManager>();
		new GameObject("UnlockManager") { tag = "UnlockManager" }.AddComponent<UnlockManager>();
		// The prefab is inactive, so its ADDKILLSCORE never starts; only the copy Attack spawns,
		// which Instantiate leaves active, starts, on the frame after.
		var deathEffect = Prefab("Death Effect");
		deathEffect.AddComponent<ADDKILLSCORE>();
		new GameObject("Main Camera").AddComponent<Attack>().deathEffect = deathEffect;
		var enemy = Placed("Enemy", 5, 5);
		enemy.AddComponent<Renderer>();
		enemy.AddComponent<ColorOnMouseOver>();
		var rock = Placed("Rock", 8, 5);
		var player = new GameObject("Player") { tag = "Player" };
		var controller = player.AddComponent<CharacterController>();
		var steps = player.AddComponent<FootStep>();
		steps.ground = new[] { new AudioClip { name = "Step 1" }, new AudioClip { name = "Step 2" } };
		player.AddComponent<DistanceTravelled>().mySkin = new GUISkin();
		var xp = player.AddComponent<OnyxAddXpSystem>();
		xp.xpNumberConverter = 2;
		xp.xpAmount = 1500;
		xp.TagName = "XP Orb";
		// The orb, chair, moon and planet sit far from the enemy and rock, so the picking below,
		// which needs x and y within half a unit, never hits them.
		var orb = Placed("Orb", -60, 0);
		orb.tag = "XP Orb";
		var chair = Placed("Chair", -70, 0);
		chair.AddComponent<Animation>();
		chair.AddComponent<RunAnimation>();
		var moon = Placed("Moon", 10, -50);
		moon.AddComponent<orbitor>().target = Placed("Planet", 0, -50).transform;
		new GameObject("Music").AddComponent<savedestroy>();
		Engine.Frame(0.1f);

		Input.mousePosition = enemy.transform.position;
		Engine.Frame(0.1f);
		Console.WriteLine("enemy under the mouse: " + Colour(enemy));
		Input.mousePosition = rock.transform.position;
		// A press lasts only the next frame, since Frame clears it at its end, so it is set again
		// for the click on the enemy.
		Input.leftButtonPressed = true;
		Engine.Frame(0.1f);
		Console.WriteLine("mouse left it: " + Colour(enemy) + "; click on the rock: rock there " + (bool)GameObject.Find("Rock"));
		Input.mousePosition = enemy.transform.position;
		Input.leftButtonPressed = true;
		Engine.Frame(0.1f);
		Console.WriteLine("click on the enemy: enemy there " + (bool)GameObject.Find("Enemy"));

		// The ten 0.1-second frames of the walk below give these scripts the wait the tests show
		// before they save their counts.
		var hits = new GameObject("Hits");
		hits.AddComponent<ADDDBULLETSUSED>();
		hits.AddComponent<Addhdshotscore>();
		hits.AddComponent<Addbodyshotscore>();
		hits.AddComponent<ADDSCORE>();
		hits.AddComponent<ADDSCORE1>();
		hits.AddComponent<ADDTRAPFOUND>();
		hits.AddComponent<ADDunlockLevels>();
		var ground = new GameObject("Ground") { tag = "Ground" };
		controller.isGrounded = true;
		controller.velocity = new Vector3(6, 0, 0);
		// The controller moves nothing, so each pass moves the player 3 units, 30 in all, and
		// sends FootStep a hit on the Ground-tagged object.
		for (int i = 0; i < 10; i++)
		{
			player.transform.position += new Vector3(3, 0, 0);
			player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = ground });
			Engine.Frame(0.1f);
		}
		// Converter 2 adds on the trigger only, and only once, so 1500 is left pending for the XP
		// screen; the collision after it adds nothing.
		player.SendMessage("OnTriggerEnter", orb.GetComponent<Collider>());
		player.SendMessage("OnCollisionEnter", new Collision { gameObject = orb });
		chair.SendMessage("OnTriggerEnter", controller);
		Engine.Frame(0.1f);

		Console.WriteLine("footsteps: " + player.GetComponent<AudioSource>().played.Count + "; chair swivels: " + chair.GetComponent<Animation>().IsPlaying("Chairswivel") + "; moon at " + moon.transform.position);
		// Frame clears the labels before each OnGUI pass, so these are the last frame's only.
		Console.WriteLine("drawn: " + string.Join(" | ", GUI.labels));
		new GameObject("Level Manager").AddComponent<LevelManager>().LoadLevel(2);
	}

	static void XpLevel()
	{
		Console.WriteLine("== level " + Application.loadedLevel + "; kept: " + (bool)GameObject.Find("Music"));
		var onyx = XpScreen();
		// Quarter-second frames run until outOfXp, at most 400 of them; for 1500 pending the tests
		// expect level 2, 100 XP carried over and 1860 XP to go.
		for (int i = 0; i < 400 && !onyx.outOfXp; i++)
			Engine.Frame(0.25f);
		Engine.Frame(0.25f);
		var display = onyx.GetComponent<OnyxGetLevelAndDisplay>();
		Console.WriteLine("bar: level " + onyx.playerLevelText.text + ", next " + onyx.playerNextLevelText.text + ", " + onyx.xPToLevelUpText.text + " to go, emblem " + onyx.currentEmblem.sprite.name);
		Console.WriteLine("display: " + display.playerNameText.text + ", level " + display.playerLevelText.text + ", emblem " + display.playerEmblem.sprite.name);
	}

	/// <summary>
	/// Level 2: the XP bar with its texts, images, emblems and effects, the object named "Onyx
	/// Background", and the level display beside it.
	/// </summary>
	public static OnyxEmblemSystem XpScreen()
	{
		new GameObject("Onyx Background").AddComponent<Renderer>();
		var screen = new GameObject("XP Screen");
		screen.AddComponent<AudioSource>();
		var onyx = screen.AddComponent<OnyxEmblemSystem>();
		onyx.playerLevelText = Ui<Text>("Level");
		onyx.playerNextLevelText = Ui<Text>("Next Level");
		onyx.xPToLevelUpText = Ui<Text>("XP To Level Up");
		onyx.xPToLevelUpNameText = Ui<Text>("XP To Level Up Name");
		onyx.earnedXPText = Ui<Text>("Earned XP");
		onyx.earnedXPNameText = Ui<Text>("Earned XP Name");
		onyx.playerNameText = Ui<Text>("Name");
		onyx.playerNameDisplayText = Ui<Text>("Name Display");
		onyx.xpBarNewlyAddedImage = Ui<Image>("Bar Newly Added");
		onyx.xpBarBaseImage = Ui<Image>("Bar Base");
		onyx.xpBarEmptyImage = Ui<Image>("Bar Empty");
		onyx.currentEmblem = Ui<Image>("Emblem");
		onyx.nextLevelEmblem = Ui<Image>("Next Emblem");
		// Level n shows the sprite named Emblem n, as the level display tests show for levels 1
		// and 3.
		onyx.levelEmblem = Emblems();
		onyx.addXPSound = new AudioClip { name = "Add XP" };
		onyx.levelUpEffect = Prefab("Level Up Effect");
		onyx.newEmblemEarnedEffect = Prefab("New Emblem Effect");
		onyx.backgroundTexture = new Texture { name = "Background" };
		// The display shares the bar's object, which is how XpLevel finds it with GetComponent.
		LevelDisplay(screen);
		return onyx;
	}

	public static OnyxGetLevelAndDisplay LevelDisplay(GameObject screen)
	{
		var display = screen.AddComponent<OnyxGetLevelAndDisplay>();
		display.playerLevelText = Ui<Text>("Shown Level");
		display.playerNameText = Ui<Text>("Shown Name");
		display.playerEmblem = Ui<Image>("Shown Emblem");
		display.levelEmblem = Emblems();
		return display;
	}

	static List<Sprite> Emblems()
	{
		var emblems = new List<Sprite>();
		for (int i = 1; i <= 5; i++)
			emblems.Add(new Sprite { name = "Emblem " + i });
		return emblems;
	}

	static T Ui<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	public static GameObject Placed(string name, float x, float y)
	{
		var placed = new GameObject(name);
		// Picking compares only x and y, within half a unit; among overlapping colliders the
		// lowest z wins.
		placed.transform.position = new Vector3(x, y, 10);
		placed.AddComponent<Collider>();
		return placed;
	}

	/// <summary>
	/// A prefab stays inactive: only its copies run.
	/// </summary>
	public static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		prefab.SetActive(false);
		return prefab;
	}

	static string Colour(GameObject gameObject)
	{
		var color = gameObject.GetComponent<Renderer>().material.color;
		// Red has green 0; white, or any colour with green above 0, reads as white.
		return color.g == 0 ? "red" : "white";
	}
}
