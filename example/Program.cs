// The start: plays the main menu and a level on the stand-in engine, pressing the buttons the UI wires and
// sending the contacts the physics engine would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// MainMenu empties the scene and adds the menu objects. Their Awake and Start only run once frames
// are played, so the sliders are read after the Play that follows.
GameStart menu = Scenes.MainMenu();
// 0.1 second rounds to 6 frames of 1/60.
Scenes.Play(0.1f);
Console.WriteLine($"sliders from GameSettings: music {menu.musicSlider.value}, sound {menu.soundSlider.value}");
// Each slider value is set first and its handler called after, in the order a slider change would
// give.
menu.musicSlider.value = 0.5f;
menu.ChangeMusisVolume();
menu.soundSlider.value = 0.5f;
menu.ChangeSoundVolume();
Console.WriteLine("music volume: " + GameObject.Find("Music").GetComponent<AudioSource>().volume);
menu.PlayLevel();

// This is saved before GamePlay builds the level, so the first frame sees skin index 1,
// WhiteTiger.
PlayerPrefs.SetInt("PlayerIndex", 1);
GamePlayUpdated level = Scenes.GamePlay(1);
Scenes.Play(1);
Console.WriteLine($"instruction: {level.txt_Ins.text}, OK shown: {level.btnOK.activeSelf}");
level.Ok();
Scenes.Play(2);
Console.WriteLine("clock: " + level.txt_time.text);

GameObject player = level.players;
Console.WriteLine($"player at {player.transform.position} in {player.GetComponent<SkinnedMeshRenderer>().material.name}");
GameObject crate = GameObject.Find("Crate"), vase = GameObject.Find("Vase");
player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = crate });
player.SendMessage("OnCollisionEnter", new Collision { gameObject = vase });
Console.WriteLine($"crate pushed to {crate.GetComponent<Rigidbody>().velocity}, vase tagged {vase.tag}, pushed to {vase.GetComponent<Rigidbody>().velocity}");
GameObject.Find("Meat").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
GameObject.Find("Main Camera").GetComponent<CameraShake>().shakeDuration = 0.5f;
Scenes.Play(1 / 60f);
Console.WriteLine("camera shaken to " + GameObject.Find("Main Camera").transform.position);

// The bullet starts at z 0 and the Cube at z 3. Frames are played until the bullet reaches the
// Cube's z, and then the trigger is sent by hand.
GameObject bullet = GameObject.Find("Bullet"), cube = GameObject.Find("Cube");
while (bullet.transform.position.z < cube.transform.position.z) Scenes.Play(1 / 60f);
bullet.SendMessage("OnTriggerEnter", cube.GetComponent<Collider>());
// !obj is true once the object is destroyed, through the stub's bool conversion.
Console.WriteLine($"bullet hit the Cube: bullet gone {!bullet}, Cube gone {!cube}");

// Ten seconds are 600 frames, well past the 3 seconds that PropsDestroyer waits after its Start.
Scenes.Play(10);
Console.WriteLine($"crate gone {!crate}, vase gone {!vase}, sparks gone {!GameObject.Find("Sparks(Clone)")}");
Console.WriteLine("wolves spawned at: " + string.Join(" ", GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.name == "Wolf(Clone)").Select(e => e.transform.position)));
Console.WriteLine($"enemies switched on: {GameObject.Find("Bear") != null}, {GameObject.Find("Boar") != null}");
Console.WriteLine($"health bar {GameObject.Find("HealthSlider").GetComponent<Image>().fillAmount:0.##}, energy bar {GameObject.Find("EnergySlider").GetComponent<Image>().fillAmount:0.##}");
Console.WriteLine("clock: " + level.txt_time.text);

// XP rises by 5 with half a second between steps, until it reaches 100.
while (GamePlayUpdated._xp < 100)
{
	GamePlayUpdated._xp += 5;
	Scenes.Play(0.5f);
}
Scenes.Play(5);
Console.WriteLine($"level won: XP {level.txt_cmplt.text} of {level.txt_total.text}, score {level.txt_LvlUp.text}, TotalScore {PlayerPrefs.GetInt("TotalScore")}");
// NextLevel leaves the level, and LevelManger's keys record its stars and the unlocked count.
level.NextLevel();
Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, level 1 stars {PlayerPrefs.GetInt("Level1Stars")}, unlocked up to {PlayerPrefs.GetInt("UnlockedLevels")}");
