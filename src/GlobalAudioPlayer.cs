using UnityEngine;

public class GlobalAudioPlayer : MonoBehaviour
{
	public static GlobalAudioPlayer audioPlayer;

	// Item 6 is the music, as GameStart reads it.
	public AudioItem[] AudioList;

	GameSettings settings;

	void Awake()
	{
		audioPlayer = this;
		settings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
	}

	// Plays the named item at its volume times the sound slider's SFXVolume.
	public void playSFX(string name)
	{
		foreach (AudioItem item in AudioList)
		{
			if (item.name == name)
			{
				AudioSource.PlayClipAtPoint(item.clip, transform.position, item.volume * settings.SFXVolume);
			}
		}
	}
}
