using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void App()
	{
		var info = Item<MusicModuleInfo>("Music");
		Prefab("Music", typeof(AppModule), typeof(AudioSource), typeof(Music));
		bool loaded = false;
		global::App.onModulesLoaded += () => loaded = true;
		Play(() => Add<App>("App"));
		Assert.True(loaded);
		Assert.NotNull(GameObject.Find("Music"));
		Assert.True(GameObject.Find("Music").GetComponent<AppModule>().IsInitialized());
	}
}
