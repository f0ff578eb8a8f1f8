/*
 * Finds the Player and Master objects by tag in Start and caches components from the Player.
 * AssignObjects runs after that caching, so anything it does can use those references.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameController : MonoBehaviour
{
	GamePlay gamePlay;
	PlayerMecanimAnimationC playerAnim;
	AttackTriggerC Attack;
	AIfriendC AiFriend;
	HealthBar1 AllyHealthBar;
	ShowEnemyHealthC enemyHealth;
	
	[Header("		  == Player & Ally==")]
	public Transform Master;
	public GameObject Player;
	public GameObject Ally;

	[Header("		   == Buttons & Health  ==")]
	public GameObject RunBtn;
	public GameObject WalkBtn;
	public GameObject EnemyHealthBar;
	public GameObject EatBtn;
	public GameObject DrinkBtn;
	public GameObject PickBtn;
	public GameObject DropBtn;
	public GameObject EatBarPnl;
	public GameObject MateHealth;
	public Image      EatBar;
		
	
	public Button SpecialAtk;
	public Button SpecialAtk2;

	// Use this for initialization
	void Start()
	{


		// This overwrites any Player set in the Inspector with the tagged object.
		Player = GameObject.FindGameObjectWithTag("Player");

		// Needs an object tagged Master in the scene; without one, this line throws and Start
		// stops here.
		Master = GameObject.FindGameObjectWithTag("Master").GetComponent<Transform>();
		gamePlay = Player.GetComponent<GamePlay>();
		enemyHealth = Player.GetComponent<ShowEnemyHealthC>();
		playerAnim = Player.GetComponent<PlayerMecanimAnimationC>();
		Attack = Player.GetComponent<AttackTriggerC>();

		AssignObjects();
	}

	void AssignObjects()
	{
	}
}
