/*
 * A named clip with its volume, which defaults to 1.
 */
using UnityEngine;

[System.Serializable]
public class AudioItem
{
	public string name;
	public AudioClip clip;
	public float volume = 1;
}
