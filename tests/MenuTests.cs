using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	readonly GameStart menu;

	public MenuTests()
	{
		Time.timeScale = 0.5f;
		menu = Scenes.MainMenu();
		Scenes.Play(0.1f);
	}

	[Fact]
	public void MenuStartSetsSlidersFromSettings()
	{
		Assert.Equal(0.7f, menu.musicSlider.value);
		Assert.Equal(0.9f, menu.soundSlider.value);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("ConsoliAds: initialize(True)", log.ToString());
		Assert.Contains("GameAnalytics: StartSession", log.ToString());
	}
}
