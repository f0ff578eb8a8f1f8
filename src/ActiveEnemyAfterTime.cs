/*
 * Turns on the Enemy objects one at a time, every Activetime seconds in array order, skipping
 * missing or already active ones.
 */
using UnityEngine;

public class ActiveEnemyAfterTime : MonoBehaviour
{
	public float Activetime;

	public GameObject[] Enemy;

	int i;


	void Start()
	{
		InvokeRepeating("Spawn",Activetime,Activetime);

	}

	void Spawn()
	{
		if (i<Enemy.Length)
		{
			if (Enemy[i] && !Enemy[i].activeSelf)
			{
				Enemy[i].SetActive(true);

			}
			i++;
		}
	}
}
