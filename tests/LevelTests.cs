/*
 * Plays the level end to end through text commands given to Program.Do, such as wait, tap, look
 * and axis, starting each fact from the menu scene through Level. Each fact then checks scene
 * objects, the player, the camera, the inventory and captured log lines. A static log list is
 * filled by one handler hooked to Application.logMessageReceived in the static constructor, and
 * each test instance clears it, so message checks see only lines from the current fact. Player is
 * looked up again on each read, so a reference kept across a death reads as null once the old
 * player is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The level's jobs, played through the example's scenes and commands from the menu on.
/// </summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// Static so that the single handler added in the static constructor keeps writing into the
	/// same list for every fact.
	/// </summary>
	static readonly List<string> log = new List<string> ();

	/// <summary>
	/// Runs once for the type, so the handler is added only once however many facts run; only the
	/// message text is kept, not the stack trace or the log type.
	/// </summary>
	static LevelTests () { Application.logMessageReceived += (m, s, t) => log.Add (m); }

	/// <summary>
	/// xUnit builds a new instance for each fact, so this drops lines left by earlier facts.
	/// </summary>
	public LevelTests () { log.Clear (); }

	/// <summary>
	/// Commands run one after another in the order given.
	/// </summary>
	static void Do (params string[] lines) { foreach (var l in lines) Program.Do (l); }
	static GameObject Find (string name) { return GameObject.Find (name); }
	/// <summary>
	/// Not cached, so after a respawn it returns the new player instead of the destroyed one.
	/// </summary>
	static RobloxFPSPlayer Player { get { return Object.FindObjectOfType<RobloxFPSPlayer> (); } }
	/// <summary>
	/// Passes when the points are closer than d, 0.05 units by default; on failure the message
	/// shows the actual position.
	/// </summary>
	static void Near (Vector3 want, Vector3 got, float d = 0.05f) { Assert.True (Vector3.Distance (want, got) < d, got.ToString ()); }

	/// <summary>
	/// The level from the menu's button; started, the intro has run and the player stands at the start.
	/// </summary>
	static void Level (bool started = true)
	{
		// Scenes are registered before the first one loads, then the menu's construction-scene
		// button is tapped with short waits on either side.
		Scenes.Register ();
		Engine.LoadFirst ();
		Do ("wait 0.1", "tap MenuButtons(Clone) G_LoadConstructionScene", "wait 0.1");
		// With started false the fact stops before the start button and can check the state before
		// the intro; otherwise 18 seconds pass after the tap, more than the 15.1 that Startgame
		// waits for the camera to reach its start.
		if (started)
			Do ("tap UIMainFrame G_StartGame", "wait 18");
	}

	/// <summary>
	/// Walks the player from beside the object into it.
	/// </summary>
	static void WalkInto (string name, Vector3 from)
	{
		// The player is set at from and turned to face the named object; forward input is then
		// held for 0.3 s and released, enough to step from beside it into it.
		Player.transform.position = from;
		Do ("look " + name, "axis 0 1", "wait 0.3", "axis 0 0");
	}

	[Fact]
	public void Startgame ()
	{
		Level (false);
		// The ad request is already logged before the start button is tapped.
		Assert.Contains ("Ads: interstitial or video requested (stand-in, no ad shown)", log);
		// 15.1 s after the tap the intro is done: camera at CameraStart, structure falling, enemy
		// still small near its point.
		Do ("tap UIMainFrame G_StartGame", "wait 15.1");
		Near (Find ("CameraStart").transform.position, Camera.main.transform.position);
		// Every rigidbody in the structure is no longer kinematic.
		Assert.All (Find ("Structure").GetComponentsInChildren<Rigidbody> (), r => Assert.False (r.isKinematic));
		Assert.InRange (Find ("Enemy").transform.localScale.x, 0.01f, 0.5f);
		Near (Find ("EnemyPoint").transform.position, Find ("Enemy").transform.position, 0.5f);
		// The player can appear some frames later, so up to 200 single frames run until one
		// exists.
		for (int i = 0; i < 200 && Player == null; i++)
			Engine.Run (1);
		Near (new Vector3 (0, 2, 0), Player.transform.position);
		// The main camera is parented to the player.
		Assert.Same (Player.transform, Camera.main.transform.parent);
		Assert.Contains ("GameAnalytics: design event Game Started!", log);
		Do ("wait 2");
		// Two more seconds and the enemy has grown to full scale.
		Assert.Equal (Vector3.one, Find ("Enemy").transform.localScale);
	}

	[Fact]
	public void Death ()
	{
		Level ();
		// The key is collected and equipped before death, so the checks below show what death does
		// with an item held in hands.
		Do ("look Key", "tap UIGameFrame G_Collect", "tap UIGameFrame G_ShowInventory", "tap InvItem(Clone) OnMouseDown");
		var first = Player;
		WalkInto ("DeathZone", new Vector3 (17.5f, 1.01f, 20));
		// Unity's overloaded equality makes a destroyed object compare equal to null, which
		// Assert.Null would not see.
		Assert.True (first == null);
		// The new player stands at the start with x 0 and z between 0 and 1, hands empty, and the
		// held key is back as the first inventory item.
		Assert.Equal (0f, Player.transform.position.x);
		Assert.InRange (Player.transform.position.z, 0f, 1f);
		Assert.Null (Player.GetComponent<RobloxPlayerEuipment> ().itemInHands);
		Assert.Equal ("Key", PlayerInventory.instance.items [0].name);
		Assert.Contains ("Ads: finish interstitial requested (stand-in, no ad shown)", log);
	}

	[Fact]
	public void RespawnsAtLastCheckpoint ()
	{
		Level ();
		// With both flags cleared, the respawn below is expected at the checkpoint and tracked by
		// FollowCamera instead of a camera parented to the player.
		RobloxManager.instance.beginFromStart = RobloxManager.instance.isCameraAttachedToPlayer = false;
		WalkInto ("CheckPoint", new Vector3 (-17.5f, 1.01f, -20));
		Vector3 at = Player.transform.position;
		Player.Die ();
		Engine.Run (1);
		// The new player appears two units above the spot the old one reached, e.g. a y of 1.01
		// there gives about 3.01.
		Near (at + Vector3.up * 2, Player.transform.position);
		Assert.Same (Player.gameObject, Camera.main.GetComponent<FollowCamera> ().target);
	}

	[Fact]
	public void Gameover ()
	{
		Level ();
		// Collecting the amulet ends the game; 5.1 s later the game-over UI has replaced the game
		// frame and the camera sits at CameraEnd.
		Do ("look Amulet", "tap UIGameFrame G_Collect", "wait 5.1");
		Assert.NotNull (Find ("GameOverRoot"));
		Assert.Null (Find ("UIGameFrame"));
		Near (Find ("CameraEnd").transform.position, Camera.main.transform.position);
		Do ("wait 3");
		// After 3 more seconds Fragment0 has settled at local (-1, 1, 0) within 0.01.
		Near (new Vector3 (-1, 1, 0), Find ("Fragment0").transform.localPosition, 0.01f);
		Do ("tap UIGameOverFrame G_Quit");
		Assert.False (Application.isPlaying);
	}

	[Fact]
	public void Hud ()
	{
		Level ();
		// Looking at a collectable key shows the collect button but not the use button; after the
		// key is collected, looking at the door swaps them.
		Do ("look Key", "wait 0.1");
		Assert.NotNull (Find ("CollectButton"));
		Assert.Null (Find ("UseButton"));
		Do ("tap UIGameFrame G_Collect", "look Door", "wait 0.1");
		Assert.Equal ("Key", PlayerInventory.instance.items [0].name);
		Assert.Null (Find ("CollectButton"));
		Assert.NotNull (Find ("UseButton"));
		Do ("tap UIGameFrame G_Interact", "tap UIGameFrame G_ShowInventory", "wait 0.1");
		// Using the door while the key is only in the inventory, not in hands, plays the locked
		// clip, the last one the engine recorded.
		Assert.Equal ("door-locked", Engine.played [Engine.played.Count - 1].name);
		Assert.NotNull (Find ("InventoryRoot"));
		// A Cross scale of zero hides it while the inventory is open; a scale of one shows it
		// again.
		Assert.Equal (Vector3.zero, Find ("Cross").transform.localScale);
		// Equipping the key from the inventory closes it; the page collected next shows as x1 in
		// PageCount.
		Do ("tap InvItem(Clone) OnMouseDown", "tap UIGameFrame G_ShowInventory", "look Page", "tap UIGameFrame G_Collect", "wait 0.1");
		Assert.Null (Find ("InventoryRoot"));
		Assert.Equal (Vector3.one, Find ("Cross").transform.localScale);
		Assert.NotNull (Find ("DequipButton"));
		Assert.Equal ("x1", Find ("PageCount").GetComponent<UILabel> ().text);
		Do ("tap UIGameFrame G_Dequip", "wait 0.1");
		Assert.Null (Find ("DequipButton"));
		// Dequipping returns the key as the second item, behind the page collected while it was
		// held.
		Assert.Equal ("Key", PlayerInventory.instance.items [1].name);
		Do ("tap UIGameFrame G_Jump", "wait 0.2");
		// 0.2 s after the jump the player is higher than 1.5.
		Assert.True (Player.transform.position.y > 1.5f);
	}

	[Fact]
	public void Look ()
	{
		Level ();
		var look = PlayerLookController.instance;
		Do ("look Page");
		Assert.Equal ("Page", look.CurrentEntity.name);
		// From z 11 the page is out of reach and from z 10 it is in reach again, so the look range
		// ends between these two spots.
		Player.transform.position = new Vector3 (-4, 1.01f, 11);
		Do ("look Page");
		Assert.Null (look.CurrentEntity);
		Player.transform.position = new Vector3 (-4, 1.01f, 10);
		Do ("look Page");
		Assert.Equal ("Page", look.CurrentEntity.name);
	}

	[Fact]
	public void Inventory ()
	{
		Level ();
		Do ("look Key", "tap UIGameFrame G_Collect", "wait 0.1");
		Assert.Null (Find ("Key"));
		var items = PlayerInventory.instance.items;
		// Items are found by name rather than by index.
		Assert.Equal (1, items.Find (i => i.name == "Key").count);
		Do ("tap UIGameFrame G_ShowInventory", "tap InvItem(Clone) OnMouseDown");
		var hands = Player.GetComponent<RobloxPlayerEuipment> ();
		// Equipping moves the only item out of the list, leaving it empty, and the held object is
		// parented to the mount point.
		Assert.Empty (items);
		Assert.Equal ("Key", hands.itemInHands.name);
		Assert.Equal (hands.mountPoint, hands.objectInHands.transform.parent);
		// Dequip on the player clears the hands, empties the mount point and puts one key back.
		Do ("tap Player(Clone) Dequip", "wait 0.1");
		Assert.Null (hands.itemInHands);
		Assert.Equal (0, hands.mountPoint.childCount);
		Assert.Equal (1, items.Find (i => i.name == "Key").count);
	}

	[Fact]
	public void StacksAndCapsCanBeOne ()
	{
		Level (false);
		var inventory = PlayerInventory.instance;
		// Only Key is flagged canBeOne, so two adds of each name leave Page stacked at 2 and Key
		// held at 1, kept in the order first added.
		PlayerInventory.GetItemInfo ("Key").canBeOne = true;
		foreach (var name in new[] { "Page", "Page", "Key", "Key" })
			inventory.AddItem (new dbInvItem { name = name, count = 1 });
		Assert.Equal (2, inventory.items [0].count);
		Assert.Equal (1, inventory.items [1].count);
	}

	[Fact]
	public void LockNeedsKeyInHands ()
	{
		Level ();
		// The key is collected but never equipped, so neither the lock nor the door becomes
		// active.
		Do ("look Key", "tap UIGameFrame G_Collect", "look Lock(Clone)", "tap UIGameFrame G_Interact", "look Door", "tap UIGameFrame G_Interact");
		Assert.False (Find ("Lock(Clone)").GetComponent<Activatable> ().isActive);
		Assert.False (Find ("Door").GetComponent<Openable> ().isActive);
	}

	[Fact]
	public void Read ()
	{
		Level ();
		Do ("look Page", "tap UIGameFrame G_Interact");
		// Interacting with the page opens the reader with its text.
		Assert.True (UIReader.instance.isVisible);
		Assert.Equal ("Page", Find ("ReaderLabel").GetComponent<UILabel> ().text);
		Do ("tap UIGameFrame G_Collect", "look Key", "tap UIGameFrame G_Collect");
		// Collecting the page and then the key raises the quest page count to 1; the key adds
		// nothing to it.
		Assert.Equal (1, MainQuestTracker.instance.CurrentPageCount);
	}
}
