using UnityEngine;

public class Findable : MonoBehaviour
{
	bool Temp;
	QuestManager Quest;
	// Use this for initialization
	void Start()
	{
		
		 // Stays null when the scene has no QuestManager.
		 Quest = FindObjectOfType(typeof(QuestManager)) as QuestManager;

	}

	// Update is called once per frame
	void Update()
	{
	}


}
