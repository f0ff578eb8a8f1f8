using UnityEngine;

public class QuestManager : MonoBehaviour
{
	// The saved quest, which FoodScript reads from PlayerPrefs too.
	public int currentQuest;

	void Awake()
	{
		currentQuest = PlayerPrefs.GetInt("currentQuest");
	}
}
