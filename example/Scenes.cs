// The engine's part: builds each scene's objects with the values its Inspector would hold, and plays frames.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The scene is loaded first because LoadScene destroys every object in the scene list;
	/// anything built before it would be wiped.
	/// </summary>
	public static GameStart MainMenu()
	{
		SceneManager.LoadScene("MainMenu");
		Audio();
		GameStart menu = New("Menu").AddComponent<GameStart>();
		menu.musicSlider = New("MusicSlider").AddComponent<Slider>();
		menu.soundSlider = New("SoundSlider").AddComponent<Slider>();
		return menu;
	}

	// Levels 1 and 3 have an XP goal, 2 and 4 an Enemy goal.
	public static GamePlayUpdated GamePlay(int lvl, int quest = 0)
	{
		// Loading first also clears pending coroutines and the loaded Resources, so nothing from a
		// previous level survives.
		SceneManager.LoadScene("GamePlay");
		// The quest only has to be saved before the first frame, since QuestManager reads it in
		// Awake.
		PlayerPrefs.SetInt("currentQuest", quest);
		Audio();
		New("QuestManager").AddComponent<QuestManager>();
		New("LevelManger").AddComponent<LevelManger>();
		// The level places the player at this Position-tagged object, which the tests compare
		// against.
		New("Start", "Position").transform.position = new Vector3(10, 0, 10);
		// Both allies get this transform as their master.
		Transform master = New("Master", "Master").transform;

		GameObject player = New("Player", "Player");
		player.AddComponent<SkinnedMeshRenderer>();
		player.AddComponent<Collider>();
		StatusC status = player.AddComponent<StatusC>();
		status.health = 45;
		status.maxHealth = 100;
		status.mana = 80;
		status.maxMana = 100;
		// The allies are created inactive, so Find and the frame loop skip them until something
		// activates them.
		player.AddComponent<GamePlay>().Ally = new[] { Ally("Tigress", master), Ally("Cub", master) };
		PlayerController controller = player.AddComponent<PlayerController>();
		// The entries sit at matching indexes: Glass goes with GlassBreak, and Wood with
		// WoodBreak.
		controller.TagsCol = new[] { "Glass", "Wood" };
		controller.SoundsCol = new[] { Clip("GlassBreak"), Clip("WoodBreak") };
		HealthEnergy bars = New("Bars").AddComponent<HealthEnergy>();
		bars.healthSlider = New("HealthSlider").AddComponent<Image>();
		bars.energySlider = New("EnergySlider").AddComponent<Image>();
		New("GameController").AddComponent<GameController>();

		// The frame loop visits objects in scene order, so this component's Awake and Start run
		// after those of the player, bars and controller created above.
		GamePlayUpdated level = New("GamePlayUpdated").AddComponent<GamePlayUpdated>();
		// The tests turn this off so that the saved CurrentLevel chooses the level instead of
		// lvl_no.
		level.setPrefs = true;
		level.lvl_no = lvl;
		// The goal types alternate: index 0 (Level 1) is XP, index 1 (Level 2) is Enemy, and so
		// on.
		level.levels = new GamePlayUpdated.Levels[4];
		for (int i = 0; i < 4; i++)
		{
			// Each level's item starts inactive, and the test expects the chosen level's item to
			// become active.
			level.levels[i] = new GamePlayUpdated.Levels
			{
				name = "Level " + (i + 1),
				item = New("Item " + (i + 1), active: false),
				levelType = i % 2 == 0 ? GamePlayUpdated.LevelType.XP : GamePlayUpdated.LevelType.Enemy,
				LevelSetting = new GamePlayUpdated.LevelSetting(),
				instruction = "Find food."
			};
		}
		level.players = player;
		// PlayerIndex picks from this array: 0 gives Tiger, 1 gives WhiteTiger.
		level.playerSkinsMat = new[] { new Material { name = "Tiger" }, new Material { name = "WhiteTiger" } };
		// The panels start hidden, and the event listeners below switch them on and off.
		level.pnlLevelUp = New("pnlLevelUp", active: false);
		level.pnlFailed = New("pnlFailed", active: false);
		level.pnlPause = New("pnlPause", active: false);
		level.pnlIns = New("pnlIns", active: false);
		level.pnlLvlUpRate = New("pnlLvlUpRate", active: false);
		level.Controls = New("Controls");
		level.imgCount = New("imgCount", active: false);
		level.imgCount.AddComponent<Image>();
		level.btnOK = New("btnOK", active: false);
		level.spriteXP = new Sprite { name = "XP" };
		level.spriteEnemy = new Sprite { name = "Enemy" };
		level.txt_LvlUp = Text("txt_LvlUp");
		level.txt_LvlFail = Text("txt_LvlFail");
		level.txt_Ins = Text("txt_Ins");
		level.txt_time = Text("txt_time");
		level.txt_cmplt = Text("txt_cmplt");
		level.txt_total = Text("txt_total");
		// These listeners do the wiring the Inspector would. AddComponent has already filled the
		// UnityEvent fields, so AddListener never meets null.
		level.EventGameStart.AddListener(() => { level.pnlIns.SetActive(false); level.Controls.SetActive(true); });
		level.EventLevelUp.AddListener(() => level.pnlLevelUp.SetActive(true));
		level.EventGameOver.AddListener(() => level.pnlFailed.SetActive(true));
		level.EventGamePause.AddListener(() => level.pnlPause.SetActive(true));
		level.EventGameResume.AddListener(() => level.pnlPause.SetActive(false));

		EnemySpawnerScript spawner = New("EnemySpawner").AddComponent<EnemySpawnerScript>();
		// The wolf is tagged Enemy, and its Instantiate copies are named Wolf(Clone), which is
		// what Program looks for.
		spawner.enemyToSpawn[0] = new EnemySpawnerScript.EnemyData { Enemies = new[] { New("Wolf", "Enemy") }, Radius = 80 };
		ActiveEnemyAfterTime waves = New("EnemyWaves").AddComponent<ActiveEnemyAfterTime>();
		waves.Activetime = 5;
		// Bear and Boar start inactive, so GameObject.Find returns null for them until they are
		// switched on.
		waves.Enemy = new[] { New("Bear", "Enemy", false), New("Boar", "Enemy", false) };

		GameObject sparks = New("Sparks");
		// The crate has no particle. The vase is tagged Glass and uses the Sparks object as its
		// particle.
		Prop("Crate", "Props", null);
		Prop("Vase", "Glass", sparks);
		GameObject food = New("Meat");
		food.AddComponent<Animation>();
		food.AddComponent<FoodScript>();
		// The shake moves the camera's own transform, which Program reads back after one frame.
		CameraShake shake = New("Main Camera", "MainCamera").AddComponent<CameraShake>();
		shake.camTransform = shake.transform;
		// The Cube sits 3 units ahead of the bullet along z, at the same height.
		New("Bullet").AddComponent<Bullet>().transform.position = new Vector3(0, 1, 0);
		GameObject cube = New("Cube");
		cube.AddComponent<Collider>();
		cube.transform.position = new Vector3(0, 1, 3);
		return level;
	}

	// Frames at 60 per second.
	public static void Play(float seconds)
	{
		// The frame count is seconds × 60, rounded: 0.1 gives 6, 0.5 gives 30 and 1/60 gives 1.
		// Anything under 1/120 plays no frame.
		for (int i = 0; i < MathF.Round(seconds * 60); i++) PlayerLoop.Frame(1 / 60f);
	}

	static void Audio()
	{
		New("Music").AddComponent<AudioSource>();
		GlobalAudioPlayer audio = New("GlobalAudioPlayer").AddComponent<GlobalAudioPlayer>();
		// Seven names, with Music at index 6 where GlobalAudioPlayer's note expects it. Each gets
		// volume 0.8.
		string[] sounds = { "ButtonSound", "Type", "LevelUp", "LevelFail", "Roar", "Eat", "Music" };
		audio.AudioList = Array.ConvertAll(sounds, s => new AudioItem { name = s, clip = Clip(s), volume = 0.8f });
	}

	static GameObject Ally(string name, Transform master)
	{
		GameObject ally = New(name, active: false);
		ally.AddComponent<AIfriendC>().master = master;
		StatusC status = ally.AddComponent<StatusC>();
		status.health = 60;
		status.maxHealth = 100;
		HealthBar1 bar = ally.AddComponent<HealthBar1>();
		bar.NameText = Text(name + "Name");
		bar._healthSlider = New(name + "Health").AddComponent<Image>();
		return ally;
	}

	static void Prop(string name, string tag, GameObject particle)
	{
		GameObject prop = New(name, tag);
		prop.AddComponent<Rigidbody>().isKinematic = true;
		PropsDestroyer destroyer = prop.AddComponent<PropsDestroyer>();
		destroyer.particle = particle;
		// Start, and with it the 3-second Destroy, is skipped for a disabled behaviour until
		// something enables it.
		destroyer.enabled = false;
	}

	static GameObject New(string name, string tag = "Untagged", bool active = true)
	{
		// Every object joins the scene list in its constructor. Inactive ones stay in the list,
		// but Find and the frame loop pass over them.
		GameObject go = new GameObject(name) { tag = tag };
		go.SetActive(active);
		return go;
	}

	static Text Text(string name) => New(name).AddComponent<Text>();
	static AudioClip Clip(string name) => new AudioClip { name = name };
}
