using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GUI root; keeps the history of created frames for ClearGUI and GoBack.
/// </summary>
public class GUIHelperBasic : MonoBehaviour
{
	public static GUIHelperBasic Instance;

	/// <summary>
	/// Raised from Start when the GUI comes up with no frames; ClearGUI does not raise it.
	/// </summary>
	public static event Action onGuiCleared;

	public Camera guiCamera;
	public GameObject RootObject;

	private List<NGUIFrame> frames = new List<NGUIFrame> ();

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		if (frames.Count == 0 && onGuiCleared != null)
			onGuiCleared ();
	}

	public void AddFrame (NGUIFrame frame)
	{
		frames.Add (frame);
	}

	/// <summary>
	/// Hides the frames showing; they stay in the history.
	/// </summary>
	public void ClearGUI ()
	{
		foreach (NGUIFrame f in frames.ToArray ())
			if (f != null && f.IsShowing)
				f.G_Hide ();
	}

	/// <summary>
	/// Drops the current frame and shows the one before it; does nothing without one before.
	/// </summary>
	public void GoBack ()
	{
		frames.RemoveAll (f => f == null);
		if (frames.Count < 2)
			return;
		NGUIFrame current = frames [frames.Count - 1];
		frames.RemoveAt (frames.Count - 1);
		current.G_Hide ();
		NGUIFrame previous = frames [frames.Count - 1];
		previous.IsShowing = true;
		previous.OnShow (previous.argumentProp);
	}
}
