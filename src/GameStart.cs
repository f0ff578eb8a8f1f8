/*
 * Drives a start menu. On wake it initializes the ad and analytics SDKs, starts an analytics
 * session and copies saved volumes from a GameSettings resource into two sliders. The slider
 * handlers write back into that same settings object. Button handlers play a click sound before
 * loading a scene, invoking an event or opening a store page. Escape and Exit both end the
 * analytics session before quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class GameStart : MonoBehaviour {

    private GameSettings settings;

    public Slider musicSlider;
    public Slider soundSlider;

    public string levelToLoad = "LevelSelection";

    public UnityEvent InApp;

    // called first
    public void Awake() {
        ConsoliAds.Instance.initialize(true);
        GameAnalytics.Initialize();
        GameAnalytics.StartSession();

        // If the resource is missing, settings stays null, the sliders keep their scene values and
        // both change handlers skip saving.
        settings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
        if (settings != null)
        {
            musicSlider.value = settings.MusicVolume;
            soundSlider.value = settings.SFXVolume;
        }
    }

    // Use this for initialization
    void Start ()
    {
        // Time scale persists across scene loads, so this resets it in case an earlier scene left
        // it changed.
        Time.timeScale = 1f;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape)) {
            Exit();
        }
	}
	
	public void PlaySound()
	{
		GlobalAudioPlayer.audioPlayer.playSFX("ButtonSound");
	}

	public void ChangeMusisVolume() {
        if (settings != null)
        {
            settings.MusicVolume = musicSlider.value;
        }
        GameObject music = GameObject.Find("Music");
        if (music)
        {
            AudioSource source = music.GetComponent<AudioSource>();
            AudioItem ai = GlobalAudioPlayer.audioPlayer.AudioList[6];
            // The slider scales the base volume of AudioList entry 6, so a base of 0.8 with the
            // slider at 0.5 gives 0.4.
            source.volume = ai.volume * musicSlider.value;
        }
	}

    public void ChangeSoundVolume()
    {
        if (settings != null)
        {
            settings.SFXVolume = soundSlider.value;
        }
    }

    public void OpenInApp()
    {
        PlaySound();
        InApp.Invoke();
    }

	public void PlayLevel()
	{
		PlaySound();
		SceneManager.LoadScene(levelToLoad);
	}
	
	public void Rate()
	{
		PlaySound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.evrebex.wild.tiger.simulator.family.revenge.rampage");
	}
	
	public void More()
	{
		PlaySound();
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}
	
	public void Exit() {
        GameAnalytics.EndSession();
        Application.Quit();
	}

}
