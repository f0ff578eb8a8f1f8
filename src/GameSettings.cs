/*
 * Holds application and audio settings as an asset: an FPS counter toggle, time scale, target
 * frame rate, and music and effects volumes from 0 to 1.
 */
using UnityEngine;

public class GameSettings : ScriptableObject {
	public bool showFPSCounter;
	[Header("Application Settings")]
	public float timeScale=1.0f;
	public int framerate=60;
	[Header("Audio Settings")]
	[Range(0.0f,1.0f)]
	public float MusicVolume=0.7f;
	[Range(0.0f,1.0f)]
	public float SFXVolume=0.9f;
}
