using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: loads scene 0 and passes the player's input on, one command a line, printing
/// what the player sees after each.
/// </summary>
public static class Program
{
	static int heard;

	public static void Main ()
	{
		SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine ("Scene loaded: " + scene.name);
		Scenes.Register ();
		Engine.LoadFirst ();
		string line;
		while ((line = Console.ReadLine ()) != null && Do (line)) {
		}
	}

	/// <summary>
	/// Runs one command: wait SECONDS, tap OBJECT METHOD [ARG], axis H V, look OBJECT, dump, quit.
	/// Returns false on quit.
	/// </summary>
	public static bool Do (string line)
	{
		string[] a = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a [0].StartsWith ("#"))
			return true;
		Console.WriteLine ("> " + line);
		GameObject go = a.Length > 1 ? GameObject.Find (a [1]) : null;
		switch (a [0]) {
		case "wait":
			Engine.RunSeconds (Number (a [1]));
			break;
		case "tap":
			if (go == null)
				Console.WriteLine ("  no " + a [1]);
			else if (a.Length > 3)
				go.SendMessage (a [2], a [3]);
			else
				go.SendMessage (a [2]);
			break;
		case "axis":
			Engine.SetAxis ("Horizontal", Number (a [1]));
			Engine.SetAxis ("Vertical", Number (a [2]));
			break;
		case "look":
			Look (go);
			break;
		case "dump":
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform> ().Where (t => t.parent == null))
				Dump (t, "  ");
			return true;
		case "quit":
			Application.Quit ();
			return false;
		default:
			Console.WriteLine ("  unknown command");
			break;
		}
		Status ();
		return true;
	}

	static float Number (string s)
	{
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Turns the player level toward the object, then lets a frame pass so the look controller sees it.
	/// </summary>
	static void Look (GameObject target)
	{
		var player = UnityEngine.Object.FindObjectOfType<RobloxFPSPlayer> ();
		if (player == null || target == null) {
			Console.WriteLine ("  nothing to look at");
			return;
		}
		Vector3 d = target.transform.position - player.transform.position;
		d.y = 0;
		player.transform.rotation = Quaternion.LookRotation (d);
		Engine.Run (1);
	}

	static void Dump (Transform t, string indent)
	{
		var label = t.GetComponent<UILabel> ();
		Console.WriteLine (indent + t.name + " " + t.position + (t.gameObject.activeSelf ? "" : " (off)") + (label != null ? " \"" + label.text + "\"" : ""));
		foreach (Transform child in t)
			Dump (child, indent + "  ");
	}

	/// <summary>
	/// One line: the scene, the player, what it looks at, items, open panels, hands, sounds since the
	/// last line.
	/// </summary>
	static void Status ()
	{
		var player = UnityEngine.Object.FindObjectOfType<RobloxFPSPlayer> ();
		var hands = UnityEngine.Object.FindObjectOfType<RobloxPlayerEuipment> ();
		var look = PlayerLookController.instance;
		var inventory = PlayerInventory.instance;
		var list = UnityEngine.Object.FindObjectOfType<UIInvetoryPlayer> ();
		var sounds = Engine.played.Skip (heard).Select (c => c != null ? c.name : "none").ToList ();
		heard = Engine.played.Count;
		Console.WriteLine ("  [" + Application.loadedLevelName
			+ (player != null ? " | player at " + player.transform.position : "")
			+ (look != null && look.CurrentEntity != null ? " | looking at " + look.CurrentEntity.name : "")
			+ (inventory != null ? " | items: " + string.Join (", ", inventory.items.Select (i => i.name + " x" + i.count).DefaultIfEmpty ("none")) : "")
			+ (list != null && list.isVisible ? " | inventory open" : "")
			+ (UIReader.instance != null && UIReader.instance.isVisible ? " | reader open" : "")
			+ (hands != null && hands.itemInHands != null ? " | in hands: " + hands.itemInHands.name : "")
			+ (sounds.Count > 0 ? " | sounds: " + string.Join (", ", sounds) : "") + "]");
	}
}
