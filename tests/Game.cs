using System;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time, each from a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected GameTest() { Engine.Reset(); }

	public void Dispose() { Engine.Reset(); }

	/// <summary>
	/// Builds one scene with the action, loads it and runs a frame, so Start has run.
	/// </summary>
	protected static void Play(Action build)
	{
		Engine.Scene("Test", build);
		Engine.LoadFirst();
		Engine.Run(1);
	}

	protected static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	/// <summary>
	/// A data item in Resources "DB".
	/// </summary>
	protected static T Item<T>(string name) where T : ScriptableObject
	{
		var item = ScriptableObject.CreateInstance<T>();
		item.name = name;
		Engine.AddResource("DB/" + name, item);
		return item;
	}

	/// <summary>
	/// A prefab asset at Resources "Prefab/name".
	/// </summary>
	protected static GameObject Prefab(string name, params Type[] components)
	{
		var go = Engine.Prefab(new GameObject(name));
		foreach (var t in components)
			go.AddComponent(t);
		Engine.AddResource("Prefab/" + name, go);
		return go;
	}
}
