/*
 * Builds small scenes through the GameTest helpers Item, Prefab, Add, Play and Engine, then checks
 * app start-up, game modules, level loading, the loading screen, music, a back button and
 * serialization helpers. Module pairs a module info item with a prefab of the same name carrying
 * Probe, so App's loading can be seen through the data Probe keeps. Facts that change scenes
 * register them with Engine.Scene, load the first, then advance with Engine.Run or
 * Engine.RunSeconds before reading Application.loadedLevelName. Static events are counted by
 * adding handlers, and log handlers are removed again after use.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ModuleTests : GameTest
{
	/// <summary>
	/// Plain data with public fields, used as the payload for the serialization round trips.
	/// </summary>
	public class Save
	{
		public string name;
		public int score;
	}

	/// <summary>
	/// Keeps the data passed to Initialize so a fact can check which object App handed over;
	/// base.Initialize still runs.
	/// </summary>
	class Probe : AppModule
	{
		public DBItem data;

		public override void Initialize(DBItem someData)
		{
			data = someData;
			base.Initialize(someData);
		}
	}

	/// <summary>
	/// Reports ready only from its third call on, so App has to ask more than once before all
	/// modules count as loaded.
	/// </summary>
	class Slow : Probe
	{
		int asked;

		/// <summary>
		/// asked counts every call: calls 1 and 2 return false, and from call 3 on the base
		/// decides.
		/// </summary>
		public override bool IsInitialized() { return ++asked > 2 && base.IsInitialized(); }
	}

	/// <summary>
	/// version may be null; the prefab named after the module carries Probe.
	/// </summary>
	static AppModuleInfo Module(string name, PlatformEnum platform, string version)
	{
		var info = Item<AppModuleInfo>(name);
		info.platform = platform;
		info.version = version;
		Prefab(name, typeof(Probe));
		return info;
	}

	/// <summary>
	/// Child names in order joined by commas, e.g. children A then B give "A,B".
	/// </summary>
	static string Names(Transform t) { return string.Join(",", t.Cast<Transform>().Select(c => c.name)); }

	/// <summary>
	/// Adds a LevelLoaderModule and sets its private progressload field to a UISlider on the same
	/// object, which LevelLoader reads back as the bar.
	/// </summary>
	static void Loader()
	{
		var l = Add<LevelLoaderModule>("Loader");
		Engine.Set(l, "progressload", l.gameObject.AddComponent<UISlider>());
	}

	[Fact]
	public void App()
	{
		var info = Module("Mod", PlatformEnum.Any, null);
		info.initdata = ScriptableObject.CreateInstance<DBItem>();
		int loaded = 0;
		// onModulesLoaded is static; counting it shows it fires once.
		global::App.onModulesLoaded += () => loaded++;
		// ready only when asked again; a wait that never asks again is stopped by its log
		Item<AppModuleInfo>("Slow");
		Prefab("Slow", typeof(Slow));
		int busy = 0;
		// More than nine lines starting with "Modules are" throw TimeoutException out of Play,
		// failing the fact instead of hanging it.
		Application.LogCallback spin = (m, s, t) => { if (m.StartsWith("Modules are") && ++busy > 9) throw new TimeoutException(); };
		Application.logMessageReceived += spin;
		App app = null;
		Play(() => app = Add<App>("App"));
		// Removed right after Play so the counter cannot affect later facts.
		Application.logMessageReceived -= spin;
		// Modules are made as children of App, named after their items.
		var mod = app.transform.Find("Mod").GetComponent<Probe>();
		Assert.Same(info.initdata, mod.data);
		Assert.True(mod.IsInitialized() && loaded == 1);
		// Losing focus sets the time scale to 0 and regaining it sets it back to 1.
		Engine.Focus(false);
		Assert.Equal(0f, Time.timeScale);
		Engine.Focus(true);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AppTakesItsPlatformAndVersionAndStaysOne()
	{
		Module("Any", PlatformEnum.Any, "1.0");
		Module("Droid", PlatformEnum.Android, "1.0");
		Module("Ios", PlatformEnum.iOS, "1.0");
		// Old matches the platform, but its version "1.00" differs from "1.0" as a string.
		Module("Old", PlatformEnum.Android, "1.00");
		Engine.Scene("Test", () => {
			var a = Add<App>("App");
			a.platform = PlatformEnum.Android;
			a.version = "1.0";
		});
		Engine.LoadFirst();
		Engine.Run(1);
		var app = global::App.instance;
		// Only modules for Any or the app's Android platform with version exactly "1.0" are made,
		// in the order declared.
		Assert.Equal("Any,Droid", Names(app.transform));
		// the scene again: its App destroys itself, the first keeps its modules
		Application.LoadLevel(0);
		Engine.Run(2);
		// Single throws unless exactly one App remains, and it has to be the first one.
		Assert.Same(app, Object.FindObjectsOfType<App>().Single());
		Assert.Equal("Any,Droid", Names(app.transform));
	}

	[Fact]
	public void GameModules()
	{
		Item<GameModuleInfo>("A");
		Item<GameModuleInfo>("B");
		Prefab("A");
		Prefab("B");
		int loaded = 0;
		global::GameModules.onGameModulesLoaded += () => loaded++;
		Play(() => {
			var gm = Add<GameModules>("GM");
			// Three leftover children sit under GM before it starts; afterwards only A and B are
			// left, so the old ones are removed before modules load.
			for (int i = 0; i < 3; i++)
				new GameObject("Old").transform.SetParent(gm.transform);
		});
		Assert.Equal("A,B", Names(GameObject.Find("GM").transform));
		// The static event fires once, after both modules are in.
		Assert.Equal(1, loaded);
	}

	[Fact]
	public void LevelLoader()
	{
		Engine.Scene("Menu", Loader);
		Engine.Scene("Level", Loader);
		Engine.LoadFirst();
		Engine.Run(5);
		var loader = LevelLoaderModule.Instance;
		var bar = loader.GetComponent<UISlider>();
		// After 5 frames the bar shows some progress but trails the loader's own Progress by at
		// least 0.1.
		Assert.InRange(bar.sliderValue, 0.001f, loader.Progress - 0.1f);
		// No call is made, yet within 25 frames the loader has moved from Menu to Level.
		Engine.Run(20);
		Assert.Equal("Level", Application.loadedLevelName);
		loader.LoadLevel("Menu");
		Engine.Run(20);
		Assert.Equal("Menu", Application.loadedLevelName);
		// Both scenes add a Loader, yet after two scene changes only the first one exists.
		Assert.Same(loader, Object.FindObjectsOfType<LevelLoaderModule>().Single());
	}

	[Fact]
	public void LoadingScreen()
	{
		UISlider bar = null;
		UILabel label = null;
		Engine.Scene("Loading", () => {
			var h = Add<LoadingProcessHandler>("Loading");
			h.levelName = "Level";
			Engine.Set(h, "progressLoad", bar = h.gameObject.AddComponent<UISlider>());
			Engine.Set(h, "progressLabel", label = h.gameObject.AddComponent<UILabel>());
		});
		Engine.Scene("Level", () => { });
		Engine.LoadFirst();
		Engine.Run(10);
		Assert.True(bar.sliderValue > 0.1f);
		// The label shows the bar value as a percentage with one decimal, e.g. 0.253 reads
		// "25.3%".
		Assert.Equal(bar.sliderValue.ToString("0.0%"), label.text);
		Engine.Run(10);
		Assert.Equal("Level", Application.loadedLevelName);
		// Once Level is loaded the label shows the preparing text instead.
		Assert.Equal("PREPARING WORLD", label.text);
	}

	[Fact]
	public void Music()
	{
		AudioClip menu = AudioClip.Create("menu", 1, 1, 1, false), game = AudioClip.Create("game", 1, 1, 1, false);
		var prefab = Prefab("Music", typeof(AudioSource), typeof(Music));
		var music = prefab.GetComponent<Music>();
		// The prefab's source starts with the menu clip, and that same source is put into the
		// private _source field.
		music.mainLevelMusic = prefab.GetComponent<AudioSource>().clip = menu;
		music.inGameMusicClip = game;
		Engine.Set(music, "_source", prefab.GetComponent<AudioSource>());
		Engine.Scene("_Main", () => { });
		Engine.Scene("Level", () => Add<Music>("Music"));
		Engine.LoadFirst();
		// Made after the first scene has loaded, as App.Start makes it: its source plays on awake
		Object.Instantiate(prefab);
		Application.LoadLevel(1);
		Engine.Run(1);
		Application.LoadLevel(0);
		Engine.Run(1);
		// Clips played: menu in the first scene, game on Level, then menu again after returning to
		// scene 0.
		Assert.Equal(new[] { menu, game, menu }, Engine.played);
		Assert.Single(Object.FindObjectsOfType<Music>());
	}

	[Fact]
	public void SceneButton()
	{
		GUIFrameSceneBackButton button = null;
		Engine.Scene("Main", () => Add<LevelLoaderModule>("Loader"));
		// useLevelLoader makes the back button go through the loader in Main.
		Engine.Scene("Game", () => Engine.Set(button = Add<GUIFrameSceneBackButton>("Back"), "useLevelLoader", true));
		int back = 0;
		GUIFrameSceneBackButton.onBackToMainScene += () => back++;
		Engine.LoadFirst();
		// Within a second Main has moved on to Game; the back button then returns to Main and
		// raises its static event once.
		Engine.RunSeconds(1);
		Assert.Equal("Game", Application.loadedLevelName);
		button.G_BackToScene();
		Engine.RunSeconds(1);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal(1, back);
	}

	[Fact]
	public void Serialize()
	{
		var save = new Save { name = "hat", score = 3 };
		var path = Path.GetTempFileName();
		ComLibSerialize.Serialize(save, path);
		// Four round trips, through JSON, a file, text and a one-item JSON list, each of which has
		// to restore both fields, checked together as "hat3".
		foreach (var s in new[] {
			ComLibSerialize.DerializeFromJson<Save>(ComLibSerialize.SerializeToJson(save)),
			ComLibSerialize.Deserialize<Save>(path),
			ComLibSerialize.DeserializeFromText<Save>(ComLibSerialize.SerializeToText(save)),
			ServerUtils.JsonToList<Save>(ServerUtils.ListToJson(new List<Save> { save })).Single() })
			Assert.Equal("hat3", s.name + s.score);
		// The file made by GetTempFileName is deleted here.
		File.Delete(path);
	}

	[Fact]
	public void SerializeFailures()
	{
		var path = Path.GetTempFileName();
		File.WriteAllText(path, "<Save><name>");
		// A cut-off document read from a file gives null, while the same text passed to
		// DeserializeFromText throws; an empty JSON string gives an empty list.
		Assert.Null(ComLibSerialize.Deserialize<Save>(path));
		File.Delete(path);
		Assert.ThrowsAny<Exception>(() => ComLibSerialize.DeserializeFromText<Save>("<Save><name>"));
		Assert.Empty(ServerUtils.JsonToList<Save>(""));
	}
}
