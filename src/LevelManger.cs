using UnityEngine;

public class LevelManger : MonoBehaviour
{
	public static LevelManger ins;

	void Awake()
	{
		ins = this;
	}

	// Saves the stars of the level just played and unlocks the one after it.
	public void LevelCompleted(int stars)
	{
		int level = GamePlayUpdated.levelNo;
		PlayerPrefs.SetInt("Level" + level + "Stars", stars);
		if (PlayerPrefs.GetInt("UnlockedLevels") <= level)
		{
			PlayerPrefs.SetInt("UnlockedLevels", level + 1);
		}
	}
}
