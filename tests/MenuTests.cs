/*
 * Checks the main menu scene. The constructor loads the menu with time at half speed and runs a
 * tenth of a second so its start logic has run. Each test then calls one menu handler or holds a
 * key, and reads the sliders, the saved GameSettings asset, the active scene or the console lines
 * gathered in log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
	readonly GameStart menu;

	public MenuTests()
	{
		// Set below 1 so the first test can show that starting the menu puts the time scale back
		// to 1.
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
		// Starting the menu also logs that the ad service and the analytics session were started.
		Assert.Contains("ConsoliAds: initialize(True)", log.ToString());
		Assert.Contains("GameAnalytics: StartSession", log.ToString());
	}

	/// <summary>
	/// Loaded from Resources on every read, so the asserts see what the volume handlers stored.
	/// </summary>
	static GameSettings Settings => (GameSettings)Resources.Load("GameSettings", typeof(GameSettings));

	[Fact]
	public void MusicSliderSetsMusicVolume()
	{
		menu.musicSlider.value = 0.5f;
		menu.ChangeMusisVolume();
		Assert.Equal(0.5f, Settings.MusicVolume);
		// A slider value of 0.5 leaves the Music source at 0.4, so the stored setting and the
		// source volume are checked separately.
		Assert.Equal(0.4f, GameObject.Find("Music").GetComponent<AudioSource>().volume, 3);
	}

	[Fact]
	public void MusicSliderWithoutMusicOnlyStoresSetting()
	{
		// With the Music object gone, the handler must still store the setting without failing.
		Object.Destroy(GameObject.Find("Music"));
		menu.musicSlider.value = 0.5f;
		menu.ChangeMusisVolume();
		Assert.Equal(0.5f, Settings.MusicVolume);
	}

	[Fact]
	public void SoundSliderScalesEffects()
	{
		menu.soundSlider.value = 0.5f;
		menu.ChangeSoundVolume();
		GlobalAudioPlayer.audioPlayer.playSFX("Roar");
		// With the sound slider at 0.5, the global player logs a later effect at 0.4.
		Assert.Contains("sound Roar at volume 0.4", log.ToString());
	}

	[Fact]
	public void PlayLoadsLevelSelection()
	{
		menu.PlayLevel();
		Assert.Contains("sound ButtonSound", log.ToString());
		Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void RateAndMoreOpenStorePages()
	{
		menu.Rate();
		menu.More();
		Assert.Contains("sound ButtonSound", log.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", log.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=", log.ToString());
	}

	[Fact]
	public void OpenInAppFiresEvent()
	{
		bool fired = false;
		menu.InApp.AddListener(() => fired = true);
		menu.OpenInApp();
		Assert.True(fired);
		Assert.Contains("sound ButtonSound", log.ToString());
	}

	[Fact]
	public void EscapeEndsSessionAndQuits()
	{
		Input.held.Add(KeyCode.Escape);
		// One frame with Escape held is enough to end the analytics session and quit.
		Scenes.Play(1 / 60f);
		Assert.Contains("GameAnalytics: EndSession", log.ToString());
		Assert.Contains("Application.Quit", log.ToString());
	}
}
