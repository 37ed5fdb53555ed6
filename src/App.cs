/*
 * Builds the running app once: the first App survives scene loads, and on Start it clears its
 * children and creates one child per AppModuleInfo record that matches its platform and version.
 * Each child that has an AppModule is initialized with its record's initdata. App then loops until
 * every such module reports initialized, marks itself ready and raises the static onModulesLoaded
 * event. Losing window focus stops scaled time.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

//app start place
public class App : MonoBehaviour,IApp
{
	[SerializeField]
	private TextAsset[] localizetionAsset;
	public PlatformEnum platform;
	public string version;
	private Dictionary<string,TextAsset> localizationDictionary = new Dictionary<string, TextAsset>();
	public static App instance;
	[SerializeField] private bool IsReady = false;
		
	void Awake()
	{
		// A later duplicate, such as one placed in another scene, is destroyed at once, so the
		// static instance stays the first App.
		if(instance != null &&  instance != this)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	void Start()
	{
		// IsReady is serialized, so an object saved with it set skips both Clear and Load.
		if(!IsReady)
		{
			Debug.Log(">> App Modules ->");
			Debug.Log(">>> Clear");
			Clear();
			Debug.Log(">>> Create");
			Load();
		}
	}

	void Clear()
	{
		if(this.transform.childCount == 0)
			return;

		foreach(Transform child in transform.Cast<Transform>().ToList())
			DestroyImmediate(child.gameObject);
	}

	public void Load()
	{
		// A record is kept when its platform equals this one or is zero, and its version string
		// matches exactly; with version "1.2", a record at "1.2.0" is left out.
		AppModuleInfo[] infos = DB.ConvertToArray(DB.GetDBItems<AppModuleInfo>().Where(m=>(m.platform==this.platform || m.platform == 0) && m.version == this.version));
		List<AppModule> modules = new List<AppModule>();
		foreach (AppModuleInfo info in infos)
		{
			var go = info.Create("Prefab");

			if(go != null)
			{
				go.transform.parent = transform;
				go.gameObject.name = info.name;
				var mod = go.GetComponent<AppModule>();
				if(mod != null)
				{
					var data = info.initdata;
					mod.Initialize(data);
					modules.Add(mod);
				}
				else
					Debug.Log("Warning!>>"+info.name+" has not module class to comunicate");
			}
		}

		// Only children with an AppModule are waited on; a prefab without one is still parented
		// and named but never initialized.
		while (!modules.All(m=>m.IsInitialized())) 
		{
			Debug.Log ("Modules are initializing... App is Busy");
			if(Input.GetKey(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
		IsReady = true;

		if(onModulesLoaded!=null)
			onModulesLoaded();
	}
		

	public static event Action onModulesLoaded;


	void OnApplicationFocus(bool focusStatus)
	{
		if(!focusStatus)
		{
			// Regaining focus always sets the scale back to 1, whatever it was before.
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
		}
	}
}
