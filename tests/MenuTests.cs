using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void LoaderEventsPlayBothSoundsAndLoadTheMenu () {
		Loader loader = Add<Loader> ("Loader");
		loader.AL = loader.gameObject.AddComponent<AudioSource> ();
		loader.red = Clip ("red");
		loader.rebons = Clip ("rebons");
		Engine.Load ();
		loader.gameObject.SendMessage ("Red");
		Assert.Same (loader.red, loader.AL.lastPlayed);
		loader.gameObject.SendMessage ("Enabled");
		Assert.Same (loader.rebons, loader.AL.lastPlayed);
		loader.gameObject.SendMessage ("Load");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}
}
