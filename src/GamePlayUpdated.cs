/*
 * Runs one level. Awake picks the level from saved prefs, enables its item, and skins and places
 * the player. Start rolls a random time limit and sets up the goal display. Update counts the
 * timer down and checks the level's XP or enemy goal: reaching it calls LevelUP, and running out
 * of time calls LevelFail, both latched by isComplete so only the first outcome fires. UI buttons
 * call Pause, Resume, Restart, NextLevel, Ok and the rate handlers, which raise the UnityEvents.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GamePlayUpdated : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the latest instance, giving static access to this level controller.
	/// </summary>
	public static GamePlayUpdated ins;

	//===================== Levels   ========================//
	[Space(15)][Header("	 ==  Levels ==")][Space(15)]
	public bool setPrefs;
	public int playerId;
	/// <summary>
	/// Copied into the CurrentLevel pref only when setPrefs is on; otherwise the saved level is
	/// used.
	/// </summary>
	public int lvl_no = 1;

	[Space(15)]
	public Levels[] levels = new Levels[2];
	private bool          isComplete;
	public static  int    levelNo=1;
	public static  int    pId;
	private		   int    _totalScore;
	public static  int    _score;
	public static  int    _countEnemies;
	public static  int    _xp;

	public enum LevelType
	{
		Time,
		XP,
		Enemy
	}

	[Serializable]public class Levels
	{
		public string name;
		public GameObject      item;
		public LevelType       levelType;
		public LevelSetting    LevelSetting;
		[Space(10)]
		[TextArea]public string         instruction;
	}
	[Serializable]public class LevelSetting
	{
		/// <summary>
		/// The time limit in seconds is rolled between these two values; 120 to 180 gives two to
		/// three minutes.
		/// </summary>
		public float levelTimeStartRange=120;
		public float levelTimeEndRange=180;
		public int totalXP=100;
		public int totalEnemies=2;
	}



	//===================== Players   ========================//
	[Space(15)][Header("	 ==  Players ==")][Space(15)]
	public GameObject   players;
	public Material[]   playerSkinsMat;


	//===================== UI   ========================//
	[Space(15)][Header("	 ==  UI ==")][Space(15)]
	public GameObject   pnlMain;
	public GameObject   pnlLevelUp;
	public GameObject   pnlFailed;
	public GameObject   pnlPause;
	public GameObject   pnlIns;
	public GameObject   pnlLvlUpRate;
	public GameObject   Controls;

	public GameObject imgTime;
	public GameObject imgCount;
	public GameObject btnOK;

	public Sprite     spriteXP;
	public Sprite     spriteEnemy;


	//===================== Text   ========================//
	[Space(15)][Header("	 ==  Text ==")][Space(15)]
	public Text txt_LvlUp;
	public Text txt_LvlFail;
	public Text txt_Ins;
	
	public Text txt_time;
	public Text txt_cmplt;
	public Text txt_total;

	//===================== Particles   ========================//
	[Space(15)][Header("	 == Particles ==")][Space(15)]
	public GameObject[] levelUpParticles;
	
	float myTimer;
	Transform pos;
	/// <summary>
	/// Starts true so the clock stays frozen until Ok is pressed or Start finds no instructions.
	/// </summary>
	bool timeStop=true;
	string Message;


	//===================== Events   ========================//
	[Space(15)][Header("	 ==  Events  ==")][Space(15)]
	public UnityEvent EventGameStart;
	public UnityEvent EventGamePause;
	public UnityEvent EventGameResume;
	public UnityEvent EventGameOver;
	public UnityEvent EventLevelUp;
	
	/// <summary>
	/// Static, so the interstitial counter in Ok persists across scene reloads.
	/// </summary>
	static int ads;


	void Awake()
	{
		ins = this;

		if (setPrefs)
		{
			PlayerPrefs.SetInt("CurrentLevel", lvl_no);

		}
		pId = PlayerPrefs.GetInt("PlayerIndex");
		levelNo = PlayerPrefs.GetInt("CurrentLevel");
		levels[levelNo - 1].item.SetActive(true);

		print("Level : "+levelNo);
		print("Player : "+(pId+1));

		// pId selects the skin material, so playerSkinsMat needs an entry for every player index.
		players.GetComponentInChildren<SkinnedMeshRenderer>().material = playerSkinsMat[pId];
		pos = GameObject.FindGameObjectWithTag("Position").transform;
		players.transform.position = pos.position;
		players.transform.rotation = pos.rotation;
		players.SetActive(true);
		// Controls stay hidden; Start shows them only when the level has no instruction text.
		Controls.SetActive(false);
	}

	void Start()
	{

		Time.timeScale = 1;
		timeStop = true;
		_totalScore = PlayerPrefs.GetInt("TotalScore");
		_countEnemies = _xp = _score = 0;
		myTimer = UnityEngine.Random.Range(levels[levelNo - 1].LevelSetting.levelTimeStartRange, levels[levelNo - 1].LevelSetting.levelTimeEndRange);


		// Time levels keep imgCount hidden and show only the countdown.
		switch (levels[levelNo - 1].levelType)
		{
			case LevelType.XP:

				imgCount.GetComponent<Image>().sprite = spriteXP;
				imgCount.SetActive(true);
				txt_total.text = levels[levelNo - 1].LevelSetting.totalXP.ToString();
				break;

			case LevelType.Enemy:
				imgCount.GetComponent<Image>().sprite = spriteEnemy;
				imgCount.SetActive(true);
				txt_total.text = levels[levelNo - 1].LevelSetting.totalEnemies.ToString();
				break;

			default:
				break;
		}

		// Non-empty instructions are typed out while the clock stays stopped; with none, play
		// starts at once.
		if (levels[levelNo - 1].instruction != string.Empty)
		{
			pnlIns.SetActive(true);
			StartCoroutine(Wait_String(levels[levelNo - 1].instruction));
		}
		else
		{
			Controls.SetActive(true);
			timeStop = false;
		}
	}

	void Update()
	{
		//Time
		if (myTimer > 0.0f)
		{
			// ConvertTimer counts down only while timeStop is false, so a pause or the instruction
			// panel freezes the clock.
			ConvertTimer();
		}

		else
		{
			// isComplete makes the timeout fire once, and no fail is raised if the level-up panel
			// is already showing.
			if (!isComplete)
			{
				txt_time.text = "00:00";
				isComplete = true;
				if (!pnlLevelUp.activeInHierarchy)
				{
					LevelFail(3);
				}
			}
		}

		//XP
		if (levels[levelNo - 1].levelType == LevelType.XP)
		{
			txt_cmplt.text = _xp.ToString();
			// The !isComplete guard also blocks a win once the timeout has latched.
			if (_xp >= levels[levelNo - 1].LevelSetting.totalXP && !isComplete)
			{
				// _score is set to the goal, e.g. 100, which ILevelUp adds to the total along with
				// _xp.
				_score = levels[levelNo - 1].LevelSetting.totalXP;
				isComplete = true;
				LevelUP(3);
			}
		}
		else if (levels[levelNo - 1].levelType == LevelType.Enemy)
		{
			txt_cmplt.text = _countEnemies.ToString();
			if (_countEnemies >= levels[levelNo - 1].LevelSetting.totalEnemies && !isComplete)
			{
				// Clamps the displayed count to the goal for the frames that follow.
				_countEnemies = levels[levelNo - 1].LevelSetting.totalEnemies;
				isComplete = true;
				LevelUP(3);
			}
		}
	}


	public void ConvertTimer()
	{
		if (!timeStop)
		{
			myTimer -= Time.deltaTime;
			// For example, 125.7 seconds shows as 02:05.
			string minutes = Mathf.Floor(myTimer / 60).ToString("00");
			string seconds = Mathf.Floor(myTimer % 60).ToString("00");
			txt_time.text = minutes + ":" + seconds;
		}
	}


	IEnumerator ILevelUp(float time)
	{
		print("LevelUp");
		// Stops the clock at once, then waits time seconds before the win sound and score.
		timeStop = true;
		yield return new WaitForSeconds(time);
		// Requires a scene object named Music that has an AudioSource.
		GameObject.Find("Music").GetComponent<AudioSource>().Stop();
		GlobalAudioPlayer.audioPlayer.playSFX("LevelUp");
		yield return new WaitForSeconds(1);

		// For example, _score 100 plus _xp 100 plus a bonus of 30 to 49 gives 230 to 249.
		int tempScore = _score + _xp + UnityEngine.Random.Range(30, 50);
		// Saved as the _totalScore loaded in Start plus this result; ILevelUpRate reads it back.
		PlayerPrefs.SetInt("TotalScore", tempScore + _totalScore);
		
		
		txt_LvlUp.text = tempScore.ToString();

		// Every fourth level (4, 8, 12…) shows the rate panel first; its buttons then run
		// ILevelUpRate, which raises EventLevelUp.
		if (levelNo % 4 == 0)
		{

			pnlLvlUpRate.SetActive(true);
		}
		else
		{
			EventLevelUp.Invoke();
		}

	}

	IEnumerator ILevelFailed(float time)
	{
		// The clock keeps running during this half second before timeStop is set.
		yield return new WaitForSeconds(0.5f);
		timeStop = true;
		GameObject.Find("Music").GetComponent<AudioSource>().Stop();
		GlobalAudioPlayer.audioPlayer.playSFX("LevelFail");
		yield return new WaitForSeconds(1.5f);

		int tempScore = _score + _xp;
		PlayerPrefs.SetInt("TotalScore", tempScore + _totalScore);

		
		
		// Shows only _score, while the saved total also includes _xp.
		txt_LvlFail.text = _score.ToString();
		
		EventGameOver.Invoke();
	}
	
	IEnumerator ILevelUpRate()
	{
		// The level's score as ILevelUp saved it, so saving again keeps the same total.
		int tempScore = PlayerPrefs.GetInt("TotalScore") - _totalScore;
		PlayerPrefs.SetInt("TotalScore", tempScore + _totalScore);


		txt_LvlUp.text = tempScore.ToString();
		yield return new WaitForSeconds(0.5f);
		
		EventLevelUp.Invoke();
	}

	IEnumerator Wait_String(string s)
	{
		Message = s;
		txt_Ins.text = string.Empty;
		// Types one character every 0.08 s with a sound, so a 50-character text takes 4 seconds;
		// the OK button appears only after the last character.
		foreach (char letter in Message)
		{
			GlobalAudioPlayer.audioPlayer.playSFX("Type");
			txt_Ins.text += letter;
			yield return new WaitForSeconds(0.08f);
		}

		btnOK.SetActive(true);
	}

	//==============================//

	public void LevelUP(float time)
	{
		StartCoroutine(ILevelUp(time));
	}

	public void LevelFail(float time)
	{
		StartCoroutine(ILevelFailed(time));
	}

	public void PlaySound()
	{
		GlobalAudioPlayer.audioPlayer.playSFX("ButtonSound");
	}

	public void Pause()
	{
		PlaySound();
		timeStop = true;
		// Slows the game almost to a stop rather than to 0; Resume restores 1.
		Time.timeScale = 0.00099F;
		EventGamePause.Invoke();
	}

	public void Rate()
	{
		PlaySound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.evrebex.wild.tiger.simulator.family.revenge.rampage");
	}

	public void Resume()
	{
		PlaySound();
		Time.timeScale = 1;
		timeStop = false;
		EventGameResume.Invoke();
	}

	public void Restart()
	{
		// Shows an interstitial ad, then reloads the current scene.
		ConsoliAds.Instance.ShowInterstitial(2);
		
		PlaySound();
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void Home()
	{
		PlaySound();
		SceneManager.LoadScene("MainMenu");
	}

	public void NextLevel()
	{ 
		ConsoliAds.Instance.ShowInterstitial(1);
		
		PlaySound();
		MarkLevelCompleted();
	}

	void MarkLevelCompleted()
	{
		
		// Records completion through LevelManger.ins, which must exist here, before LevelSelection
		// loads.
		LevelManger.ins.LevelCompleted(3);

		SceneManager.LoadScene("LevelSelection");
	}

	public void CancelRate()
	{
		pnlLvlUpRate.SetActive(false);
		StartCoroutine(ILevelUpRate());
	}

	public void LvlUpRate()
	{
		// Opens the rating link, then continues exactly like CancelRate.
		Rate();
		pnlLvlUpRate.SetActive(false);
		StartCoroutine(ILevelUpRate());
	}
	public void Ok()
	{
		// ads cycles 0, 1, 2, 3 and back to 0, so an ad shows on the first Ok and then on every
		// fourth one: calls 1, 5, 9 and so on.
		if (ads==0)
		{
			ConsoliAds.Instance.ShowInterstitial(0);
			ads = 1;
		}
		else
		{
			ads++;
			if (ads==4)
			{
				ads = 0;
			}
		}
		
		EventGameStart.Invoke();
		// Starts the clock once the instructions are dismissed.
		timeStop = false;
	}
}
