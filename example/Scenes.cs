/*
 * Builds the two scenes in code: Register gives Engine one builder per scene name, and each
 * builder creates its scene's objects, data items and prefabs. New creates and places a
 * GameObject, and Add, Label, Point and Thing build on it. Item and Prefab also store what they
 * make in Resources under "DB/" or "Prefab/" plus its name, which is where DB.GetDBItems and
 * DBItem.Create read, so a data item and its prefab pair up by having the same name. Engine.Set is
 * given a field's name, as with UIReader's private serialized root and label.
 */
using System;
using UnityEngine;

/// <summary>
/// The build scenes in code, as the editor would save them: scene 0 "_Main" (app, modules, menu)
/// and scene 1, the level. Each build also puts its data items and prefabs in Resources.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The same name registers the level and is set as the menu button context's constructionScene,
	/// which keeps the two in step.
	/// </summary>
	public const string Level = "Level";

	public static void Register ()
	{
		// _Main is registered first, as scene 0, and the level second, as scene 1.
		Engine.Scene ("_Main", BuildMain);
		Engine.Scene (Level, BuildLevel);
	}

	static void BuildMain ()
	{
		// The item has the same name as the Music prefab below, so DBItem.Create finds that prefab
		// at "Prefab/Music".
		Item<MusicModuleInfo> ("Music").version = "1.0";
		var music = Prefab ("Music", typeof (AppModule), typeof (AudioSource), typeof (Music)).GetComponent<Music> ();
		Engine.Set (music, "_source", music.GetComponent<AudioSource> ());
		// The chained assignment puts one clip both in mainLevelMusic and in the source, so the
		// source starts out holding the menu music.
		music.mainLevelMusic = music.GetComponent<AudioSource> ().clip = Clip ("menu-music");
		music.inGameMusicClip = Clip ("game-music");
		var app = Add<App> ("App", null);
		app.platform = PlatformEnum.StandAlone;
		app.version = "1.0";

		var buttons = Item<NGUIContextFrameInfo> ("MenuButtons");
		var context = Prefab ("MenuButtons", typeof (GUIButtonPanelContext), typeof (UILabel));
		Engine.Set (context.GetComponent<GUIButtonPanelContext> (), "constructionScene", Level);
		context.GetComponent<UILabel> ().text = "PLAY";
		var menu = Item<NGUIFrameInfo> ("MainMenu");
		// The main menu's item lists the buttons item as its only context, and each of the two
		// items has a prefab of the same name.
		menu.frameContexts = new[] { buttons };
		Prefab ("MainMenu", typeof (NGUIFrame));
		var gui = Add<GUIHelperBasic> ("GUI", null);
		gui.guiCamera = Add<Camera> ("GUICamera", gui.transform);
		gui.RootObject = gui.gameObject;
		// GUIStart gets the menu's data item, not its prefab, and sits on the GUI root beside
		// GUIHelperBasic.
		Engine.Set (gui.gameObject.AddComponent<GUIStart> (), "onLoadFrame", menu);
	}

	static void BuildLevel ()
	{
		var key = Item<InventoryItem> ("Key");
		// The key is equipable, so EquipItem accepts it, and destroyAfterUse, so using it on the
		// lock takes it out of the hands.
		key.canBeEuqiped = key.destroyAfterUse = true;
		// This bare prefab at "Prefab/Key" is what EquipItem mounts in the hands; Page and Amulet
		// have no prefab.
		Prefab ("Key");
		var page = Item<InventoryItem> ("Page");
		// Readable items are what MainQuestTracker counts as pages and what a Readable shows in
		// UIReader.
		page.isReadable = true;
		var amulet = Item<InventoryItem> ("Amulet");
		// When TryPickCurrentItem picks an isFinalItem, it calls ScenarioTracker.EndScenario.
		amulet.isFinalItem = true;

		// The floor is a box 1 unit thick centred at y -0.5, so its top is the ground at y 0, and
		// it spans 200 units each way.
		New ("Floor", null, new Vector3 (0, -0.5f, 0), typeof (BoxCollider)).GetComponent<BoxCollider> ().size = new Vector3 (200, 1, 200);
		// The player exists here only as a prefab, which RobloxManager gets as playerPrefab; Unity
		// adds the CharacterController that EpicCitadelControl requires.
		var player = Prefab ("Player", typeof (RobloxFPSPlayer), typeof (EpicCitadelControl), typeof (RobloxPlayerEuipment));
		// Disabled, so its Update does not move the player.
		player.GetComponent<EpicCitadelControl> ().enabled = false;
		// The mount point sits 0.3 right, 0.2 up and 0.5 forward of the player, in the player's
		// local space.
		player.GetComponent<RobloxPlayerEuipment> ().mountPoint = New ("MountPoint", player.transform, new Vector3 (0.3f, 0.2f, 0.5f)).transform;
		Add<FollowCamera> ("PlayerCamera", player.transform, new Vector3 (0, 0.5f, 0)).gameObject.AddComponent<Camera> ().tag = "MainCamera";
		var manager = Add<RobloxManager> ("RobloxManager", null);
		manager.playerPrefab = player;
		Engine.Set (manager, "startPoint", New ("StartPoint", null, Vector3.zero).transform);
		Add<Camera> ("MainCamera", null, new Vector3 (0, 6, -12)).tag = "MainCamera";

		var scenario = Add<ScenarioTracker> ("ScenarioTracker", null);
		scenario.startScenarioCameraPoint = Point ("CameraStart", new Vector3 (0, 4, 40));
		scenario.endScenarioCameraPoint = Point ("CameraEnd", new Vector3 (0, 8, 10));
		scenario.enemyPoint = New ("EnemyPoint", null, new Vector3 (40, 0, 40)).transform;
		scenario.disableAfterStart = New ("IntroSet", null, Vector3.zero);
		scenario.scenarioThing = Add<BreakableFactured> ("Structure", null, new Vector3 (0, 0, 30));
		// Three kinematic fragments sit at local x -1, 0 and 1, one unit up, under the structure
		// at z 30.
		for (int i = 0; i < 3; i++)
			Add<Rigidbody> ("Fragment" + i, scenario.scenarioThing.transform, new Vector3 (i - 1, 1, 0)).isKinematic = true;
		var enemy = New ("Enemy", null, Vector3.zero, typeof (UnityEngine.AI.NavMeshAgent), typeof (Animator), typeof (Chaser));
		var chaser = enemy.GetComponent<Chaser> ();
		// The patrol points lie around EnemyPoint (40, 0, 40): 4 units to either side on x and 6
		// ahead on z.
		chaser.points = new[] { Point ("Patrol0", new Vector3 (36, 0, 40)), Point ("Patrol1", new Vector3 (44, 0, 40)), Point ("Patrol2", new Vector3 (40, 0, 46)) };
		Engine.Set (chaser, "effectorRadius", 3f);
		// The enemy starts inactive and goes to the scenario as enemyHolder.
		enemy.SetActive (false);
		scenario.enemyHolder = enemy;

		var gui = New ("GUI", null, Vector3.zero).transform;
		var game = New ("UIGameFrame", gui, Vector3.zero);
		var frame = game.AddComponent<UIGameFrame> ();
		Engine.Set (frame, "cross", Add<UICrossInfo> ("Cross", game.transform));
		Engine.Set (frame, "useButton", Label ("UseButton", game.transform, "USE").gameObject);
		Engine.Set (frame, "collectButton", Label ("CollectButton", game.transform, "COLLECT").gameObject);
		Engine.Set (frame, "dequipButton", Label ("DequipButton", game.transform, "DEQUIP").gameObject);
		Engine.Set (frame, "labelCount", Label ("PageCount", game.transform, ""));
		// The game frame starts off; the START label's UIMainFrame holds it as gameFrame.
		game.SetActive (false);
		Label ("UIMainFrame", gui, "START").gameObject.AddComponent<UIMainFrame> ().gameFrame = game;
		var over = Add<UIGameOverFrame> ("UIGameOverFrame", gui);
		over.root = Label ("GameOverRoot", over.transform, "GAME OVER").gameObject;
		over.gameScreen = game;
		scenario.gameOver = over;
		// The list sends a click upwards and then to its receiver: the list stays out from under it.
		var list = Add<GUIList> ("InventoryList", New ("InventoryRoot", gui, Vector3.zero).transform);
		list._prefabItem = Prefab ("InvItem", typeof (GUIListItem), typeof (GUIListItemSelectable)).GetComponent<GUIListItem> ();
		var inventory = Add<UIInvetoryPlayer> ("Inventory", gui);
		// The inventory's root is InventoryRoot, the list's parent, so hiding the root hides the
		// list; UIInvetoryPlayer.Start turns it off because isVisible starts false.
		Engine.Set (inventory, "root", list.transform.parent.gameObject);
		Engine.Set (inventory, "list", list);
		// Selections go to the inventory panel, whose OnItemSelect equips the picked entry.
		Engine.Set (list, "ReceiverOnSelection", inventory);
		Engine.Set (frame, "playerInventory", inventory);
		var reader = Add<UIReader> ("Reader", gui);
		var readerRoot = New ("ReaderRoot", reader.transform, Vector3.zero);
		Engine.Set (reader, "root", readerRoot);
		Engine.Set (reader, "label", Label ("ReaderLabel", readerRoot.transform, ""));
		// This one object carries the singletons that Singleton.instance finds with
		// FindObjectOfType.
		New ("Managers", null, Vector3.zero, typeof (PlayerInventory), typeof (PlayerLookController), typeof (MainQuestTracker), typeof (AppodealManagerScript));

		Thing ("Key", new Vector3 (0, 1.5f, 4), key);
		var lockPrefab = Prefab ("Lock", typeof (Entity), typeof (Activatable), typeof (BoxCollider)).GetComponent<Activatable> ();
		lockPrefab.itemToActivateSwitch = key;
		lockPrefab.activateSound = Clip ("switch-on");
		lockPrefab.GetComponent<BoxCollider> ().size = Vector3.one * 0.5f;
		// The door has no item, so it gets no CollectableItem; the box sized next is Thing's
		// BoxCollider, made into a panel 0.2 thick, 3 high and 2 wide.
		var door = Thing ("Door", new Vector3 (4, 1.5f, 0), null, typeof (Animator), typeof (Openable));
		door.GetComponent<BoxCollider> ().size = new Vector3 (0.2f, 3, 2);
		var openable = door.GetComponent<Openable> ();
		Engine.Set (openable, "doorRootParent", door.GetComponent<Animator> ());
		openable.lockPrefab = lockPrefab.gameObject;
		// The lock mount is a root object, not a child of the door.
		openable.lockMountPoint = New ("LockMount", null, new Vector3 (3, 1.5f, -3)).transform;
		openable.activateSound = Clip ("door-open");
		openable.doorIsLockedSound = Clip ("door-locked");
		// The page is both collectable and readable; UIReader shows the item's name, "Page".
		Thing ("Page", new Vector3 (-4, 1.5f, 0), page, typeof (Readable)).GetComponent<Readable> ().textContinerItem = page;
		Thing ("Amulet", new Vector3 (0, 1.5f, -4), amulet);
		New ("DeathZone", null, new Vector3 (20, 1, 20), typeof (RobloxDeathCollider), typeof (BoxCollider)).GetComponent<BoxCollider> ().size = Vector3.one * 2;
		New ("CheckPoint", null, new Vector3 (-20, 1, -20), typeof (RobloxCheckPoint), typeof (BoxCollider)).GetComponent<BoxCollider> ().size = Vector3.one * 2;
	}

	/// <summary>
	/// An Entity in the world with a box to look at; with an item, a CollectableItem picks it.
	/// </summary>
	static GameObject Thing (string name, Vector3 position, InventoryItem item, params Type[] components)
	{
		// The caller's components come first, then Entity and a BoxCollider, so a caller that
		// needs another box size fetches the box with GetComponent afterwards.
		var go = New (name, null, position, components);
		go.AddComponent<Entity> ();
		go.AddComponent<BoxCollider> ();
		if (item != null)
			go.AddComponent<CollectableItem> ().itemToPick = item;
		return go;
	}

	static GameObject New (string name, Transform parent, Vector3 position, params Type[] components)
	{
		var go = new GameObject (name);
		// With a null parent, the local position set next is the world position.
		go.transform.SetParent (parent, false);
		go.transform.localPosition = position;
		foreach (var t in components)
			go.AddComponent (t);
		return go;
	}

	static T Add<T> (string name, Transform parent, Vector3 position = default (Vector3)) where T : Component
	{
		return New (name, parent, position, typeof (T)).GetComponent<T> ();
	}

	static UILabel Label (string name, Transform parent, string text)
	{
		var label = Add<UILabel> (name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// A point turned toward the level's centre.
	/// </summary>
	static Transform Point (string name, Vector3 position)
	{
		var t = New (name, null, position).transform;
		// The point's forward axis aims at the world origin, so CameraStart at (0, 4, 40) faces
		// down and back along -z.
		t.LookAt (Vector3.zero);
		return t;
	}

	static T Item<T> (string name) where T : DBItem
	{
		var item = ScriptableObject.CreateInstance<T> ();
		item.name = name;
		// The item is stored under "DB/", where DB.GetDBItems loads every item, so
		// PlayerInventory.GetItemInfo can find it by name.
		Engine.AddResource ("DB/" + name, item);
		return item;
	}

	static GameObject Prefab (string name, params Type[] components)
	{
		var go = Engine.Prefab (new GameObject (name));
		foreach (var t in components)
			go.AddComponent (t);
		// The path matches DBItem.Create's default key, "Prefab".
		Engine.AddResource ("Prefab/" + name, go);
		return go;
	}

	static AudioClip Clip (string name)
	{
		// This makes a one-second mono clip of 44100 samples at 44100 Hz, not streamed; its name
		// is what Program's Status lists as a sound.
		return AudioClip.Create (name, 44100, 1, 44100, false);
	}
}
