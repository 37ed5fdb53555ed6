using UnityEngine;
using System;
using System.Linq;

//create game modules - all points of interests and place that you jump to and enterance 
//it can be like pve pve modules 
public class GameModules : MonoBehaviour
{
	/// <summary>
	/// This runs in Awake, so the prefabs exist and onGameModulesLoaded fires before Start of scene
	/// objects. Old children are removed first.
	/// </summary>
	void Awake()
	{
		Clear();
		Load();
	}

	void Start()
	{}

	void Clear()
	{
		foreach(Transform child in transform.Cast<Transform>().ToList())
			DestroyImmediate(child.gameObject);
	}

	void Load()
	{
		var infos = DB.GetDBItems<GameModuleInfo>();
		foreach (var info in infos)
		{
			var go = info.Create("Prefab");

			go.transform.parent = transform;
			go.gameObject.name = info.name;
		}

		if(onGameModulesLoaded!=null)
			onGameModulesLoaded();
	}


	public static event Action onGameModulesLoaded;

}
