/*
 * Builds level scenes with Scenes.GamePlay, sometimes on a chosen quest, moves time on with
 * Scenes.Play, and checks allies, pushed props, breakables, spawners, enemy waves, bullets, camera
 * shake, food, status bars and the game controller. Contacts are sent with SendMessage and
 * hand-made collision or collider arguments instead of through physics, so each test picks exactly
 * which object is hit. Results come from object state, from a destroyed object converting to
 * false, and from the console lines in log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest
{
	[Fact]
	public void AlliesJoinOneEveryTwoSecondsBehindTheirMaster()
	{
		// On quest 3 the first ally is active at once and stands 5 units behind the Master on Z.
		GameObject[] allies = Scenes.GamePlay(1, quest: 3).players.GetComponent<GamePlay>().Ally;
		Scenes.Play(0.1f);
		Assert.True(allies[0].activeSelf);
		Assert.False(allies[1].activeSelf);
		Assert.Equal(GameObject.Find("Master").transform.position - new Vector3(0, 0, 5), allies[0].transform.position);
		// Two more seconds bring the second ally, so allies join one every two seconds.
		Scenes.Play(2);
		Assert.True(allies[1].activeSelf);
	}

	[Fact]
	public void AlliesStayOffOnOtherQuests()
	{
		// On quest 19 no ally switches on, even after five seconds.
		GameObject[] allies = Scenes.GamePlay(1, quest: 19).players.GetComponent<GamePlay>().Ally;
		Scenes.Play(5);
		Assert.DoesNotContain(allies, ally => ally.activeSelf);
	}

	[Fact]
	public void PushedPropFallsAndIsDestroyed()
	{
		GamePlayUpdated level = Scenes.GamePlay(1);
		Scenes.Play(0.1f);
		GameObject crate = GameObject.Find("Crate");
		// Hitting the crate makes it a falling body and launches it at 15 on X and 5 on Y.
		level.players.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = crate });
		Rigidbody body = crate.GetComponent<Rigidbody>();
		Assert.False(body.isKinematic);
		Assert.True(body.useGravity);
		Assert.Equal(15, body.velocity.x, 3);
		Assert.Equal(5, body.velocity.y, 3);
		// About three seconds after the push the crate has been destroyed.
		Scenes.Play(3.1f);
		Assert.False(crate);
	}

	[Fact]
	public void BreakableIsRetaggedPushedAlongFacingAndDestroyed()
	{
		GamePlayUpdated level = Scenes.GamePlay(1);
		Scenes.Play(0.1f);
		GameObject vase = GameObject.Find("Vase");
		// A quarter turn about Y: the player faces +X.
		level.players.transform.rotation = new Quaternion(0, 0.70710677f, 0, 0.70710677f);
		// The vase is retagged Temp, plays the glass sound, is pushed at 7 along the facing X axis
		// and spawns sparks.
		level.players.SendMessage("OnCollisionEnter", new Collision { gameObject = vase });
		Assert.Equal("Temp", vase.tag);
		Assert.Contains("sound GlassBreak", log.ToString());
		Assert.Equal(7, vase.GetComponent<Rigidbody>().velocity.x, 3);
		Assert.True(GameObject.Find("Sparks(Clone)"));
		Scenes.Play(3.1f);
		Assert.False(vase);
		// The sparks outlive the vase and are gone seven seconds after it.
		Scenes.Play(7);
		Assert.False(GameObject.Find("Sparks(Clone)"));
	}

	[Fact]
	public void PlayerControllerIgnoresUnlistedTagsAndObjectsWithoutRigidbody()
	{
		GamePlayUpdated level = Scenes.GamePlay(1);
		Scenes.Play(0.1f);
		// The crate's Props tag is not one the collision handler breaks, and the new Window has no
		// Rigidbody, so neither is retagged and nothing is logged as broken.
		GameObject crate = GameObject.Find("Crate"), window = new GameObject("Window") { tag = "Glass" };
		level.players.SendMessage("OnCollisionEnter", new Collision { gameObject = crate });
		level.players.SendMessage("OnCollisionEnter", new Collision { gameObject = window });
		Assert.Equal("Props", crate.tag);
		Assert.Equal("Glass", window.tag);
		Assert.DoesNotContain("Break", log.ToString());
	}

	[Fact]
	public void SpawnerPlacesFiveEnemiesOnTheGroundAwayFromPlayer()
	{
		Scenes.GamePlay(1);
		// A local function, so each call searches again for the wolves spawned so far.
		GameObject[] Wolves() => GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.name == "Wolf(Clone)").ToArray();
		Scenes.Play(1.9f);
		Assert.Empty(Wolves());
		// None exist at 1.9 seconds; by 10.1 there are five, all at ground height within 60 to 90
		// on X and Z.
		Scenes.Play(8.2f);
		Assert.Equal(5, Wolves().Length);
		Assert.All(Wolves(), wolf =>
		{
			Assert.Equal(0, wolf.transform.position.y);
			Assert.InRange(wolf.transform.position.x, 60, 90);
			Assert.InRange(wolf.transform.position.z, 60, 90);
		});
	}

	[Fact]
	public void EnemiesSwitchOnOneEveryActivetime()
	{
		Scenes.GamePlay(1);
		ActiveEnemyAfterTime waves = (ActiveEnemyAfterTime)Object.FindObjectOfType(typeof(ActiveEnemyAfterTime));
		// The first enemy switches on between 4.9 and 5.1 seconds, and the next one five seconds
		// later.
		Scenes.Play(4.9f);
		Assert.False(waves.Enemy[0].activeSelf);
		Scenes.Play(0.2f);
		Assert.True(waves.Enemy[0].activeSelf);
		Assert.False(waves.Enemy[1].activeSelf);
		Scenes.Play(5);
		Assert.True(waves.Enemy[1].activeSelf);
	}

	[Fact]
	public void NullOrActiveEnemyUsesUpSlot()
	{
		Scenes.GamePlay(1);
		ActiveEnemyAfterTime waves = (ActiveEnemyAfterTime)Object.FindObjectOfType(typeof(ActiveEnemyAfterTime));
		GameObject boar = waves.Enemy[1];
		// The null slot at 5 s and the already active Wolf at 10 s each use a turn, so the boar is
		// still off at 10.1 s and on at 15.1 s.
		waves.Enemy = new[] { null, GameObject.Find("Wolf"), boar };
		Scenes.Play(10.1f);
		Assert.False(boar.activeSelf);
		Scenes.Play(5);
		Assert.True(boar.activeSelf);
	}

	[Fact]
	public void BulletFliesForwardAndDestroysCube()
	{
		Scenes.GamePlay(1);
		GameObject bullet = GameObject.Find("Bullet"), cube = GameObject.Find("Cube");
		Scenes.Play(0.5f);
		// Half a second of flight leaves the bullet at z = 3.
		Assert.Equal(3, bullet.transform.position.z, 3);
		// A trigger with the cube destroys both objects.
		bullet.SendMessage("OnTriggerEnter", cube.GetComponent<Collider>());
		Assert.False(bullet);
		Assert.False(cube);
	}

	[Fact]
	public void BulletIgnoresOtherObjectsAndIsGoneAfterTenSeconds()
	{
		GamePlayUpdated level = Scenes.GamePlay(1);
		GameObject bullet = GameObject.Find("Bullet");
		Scenes.Play(0.1f);
		// The player's collider is not a target, so both survive; the bullet still disappears
		// within ten more seconds.
		bullet.SendMessage("OnTriggerEnter", level.players.GetComponent<Collider>());
		Assert.True(bullet);
		Assert.True(level.players);
		Scenes.Play(10);
		Assert.False(bullet);
	}

	[Fact]
	public void CameraShakesWhileDurationLasts()
	{
		Scenes.GamePlay(1);
		CameraShake shake = GameObject.Find("Main Camera").GetComponent<CameraShake>();
		// Without camTransform set in the Inspector, the shake moves its own object.
		CameraShake unset = new GameObject("Other Camera").AddComponent<CameraShake>();
		Scenes.Play(0.1f);
		// Each frame of a running shake moves the object away from the origin and takes the frame
		// time off the duration.
		shake.shakeDuration = unset.shakeDuration = 0.5f;
		Scenes.Play(1 / 60f);
		Assert.NotEqual(new Vector3(0, 0, 0), shake.transform.position);
		Assert.NotEqual(new Vector3(0, 0, 0), unset.transform.position);
		Assert.Equal(0.5f - 1 / 60f, shake.shakeDuration, 4);
		// Once the duration runs out it stays at 0 and both objects are back at the origin.
		Scenes.Play(0.7f);
		Assert.Equal(0, shake.shakeDuration);
		Assert.Equal(new Vector3(0, 0, 0), shake.transform.position);
		Assert.Equal(new Vector3(0, 0, 0), unset.transform.position);
	}

	[Fact]
	public void FoodPlaysEatAnimationForPlayer()
	{
		GamePlayUpdated level = Scenes.GamePlay(1);
		Scenes.Play(0.1f);
		GameObject.Find("Meat").SendMessage("OnTriggerEnter", level.players.GetComponent<Collider>());
		// Touching the player makes the food play this animation state, which shows in log.
		Assert.Contains("Meat plays Kang|IdleB", log.ToString());
	}

	[Fact]
	public void FoodIgnoresOtherQuestsAndObjectsNotTaggedPlayer()
	{
		GamePlayUpdated level = Scenes.GamePlay(1, quest: 1);
		Scenes.Play(0.1f);
		GameObject food = GameObject.Find("Meat");
		food.SendMessage("OnTriggerEnter", level.players.GetComponent<Collider>());
		// On quest 0 again, a Cube collider that is not tagged Player must also be ignored.
		PlayerPrefs.SetInt("currentQuest", 0);
		food.SendMessage("OnTriggerEnter", GameObject.Find("Cube").GetComponent<Collider>());
		Assert.DoesNotContain("plays", log.ToString());
	}

	[Fact]
	public void PlayerBarsEaseTowardStatus()
	{
		Scenes.GamePlay(1);
		Image health = GameObject.Find("HealthSlider").GetComponent<Image>();
		Scenes.Play(0.5f);
		// After half a second the health fill has moved only part of the way; after ten more it
		// has settled at 0.45 with energy at 0.8.
		Assert.InRange(health.fillAmount, 0.46f, 0.99f);
		Scenes.Play(10);
		Assert.Equal(0.45f, health.fillAmount, 2);
		Assert.Equal(0.8f, GameObject.Find("EnergySlider").GetComponent<Image>().fillAmount, 2);
	}

	[Fact]
	public void AllyBarShowsNameAndEasesTowardHealth()
	{
		GameObject ally = Scenes.GamePlay(1, quest: 3).players.GetComponent<GamePlay>().Ally[0];
		Scenes.Play(10);
		HealthBar1 bar = ally.GetComponent<HealthBar1>();
		// The ally bar shows the ally's name and a 0.6 fill; raising health to 100 fills it within
		// three seconds.
		Assert.Equal("Tigress", bar.NameText.text);
		Assert.Equal(0.6f, bar._healthSlider.fillAmount, 2);
		ally.GetComponent<StatusC>().health = 100;
		Scenes.Play(3);
		Assert.Equal(1, bar._healthSlider.fillAmount, 2);
	}

	[Fact]
	public void GameControllerFindsPlayerAndMaster()
	{
		GamePlayUpdated level = Scenes.GamePlay(1);
		Scenes.Play(0.1f);
		GameController controller = GameObject.Find("GameController").GetComponent<GameController>();
		// After start-up the controller holds the same player object and the Master's transform.
		Assert.Same(level.players, controller.Player);
		Assert.Same(GameObject.Find("Master").transform, controller.Master);
	}
}
