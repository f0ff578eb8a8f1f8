/*
 * Spawns five enemies near the player, one every delay seconds, using only the first EnemyData
 * entry. Each spawn point is offset 50 to Radius units on X and Z from the player, raised 20 units
 * and dropped onto the ground by a downward raycast.
 */
using UnityEngine;

 using System.Collections;

 public class EnemySpawnerScript : MonoBehaviour
 {
     [System.Serializable]
     public class EnemyData
     {
         public GameObject[] Enemies;
         public float Radius;
         public float delay = 2f;
     }
 
     public GameObject Player;
     public EnemyData[] enemyToSpawn = new EnemyData[1];
 
     QuestManager QM;
     void Start()
     {
         if (!Player) Player = GameObject.FindGameObjectWithTag("Player");
         QM = FindObjectOfType(typeof(QuestManager)) as QuestManager;
         StartCoroutine(spawnEnemy());
     }
 
     void Update()
     {
         
     }
 
     public IEnumerator spawnEnemy()
     {
         for (int i = 0; i < 5; i++)
         {
             // Both offsets are positive, so enemies appear only on the +X,+Z side of the player;
             // with Radius 80 each axis gets 50 to 80.
             float RadiusX = Random.Range(50, enemyToSpawn[0].Radius);
 
             float RadiusZ = Random.Range(50, enemyToSpawn[0].Radius);
 
             Vector3 spawnPoint = DetectGround(Player.transform.position + new Vector3(RadiusX, 20, RadiusZ));
 
             int r = Random.Range(0, enemyToSpawn[0].Enemies.Length);
 
             // The point and prefab are chosen before the wait, so the player's position is
             // sampled delay seconds before the enemy appears.
             yield return new WaitForSeconds(enemyToSpawn[0].delay);
 
             Instantiate(enemyToSpawn[0].Enemies[r], spawnPoint, enemyToSpawn[0].Enemies[r].transform.rotation);
         }
     }
 
     Vector3 DetectGround(Vector3 position)
     {
         RaycastHit hit;
         // Casts up to 1000 units straight down; with no hit, the raised point itself is used.
         if (Physics.Raycast(position, -Vector3.up, out hit, 1000))
         {
             return hit.point;
         }
         else
         {
             return position;
         }
 
     }
 }
