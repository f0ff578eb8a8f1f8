/*
 * Tests that drive GamePlayUpdated through a level built by Scenes.GamePlay and played frame by
 * frame with Scenes.Play. They check the results in the UI text, the panels, PlayerPrefs,
 * Time.timeScale and the captured console log. Begin and log come from the SceneTest base class.
 * Statics such as GamePlayUpdated._xp, _countEnemies, PlayerPrefs and Time carry over from one
 * test to the next, so each test sets what it depends on.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
	[Fact]
	public void LevelStartShowsSavedLevelSkinGoalAndInstruction()
	{
		// PlayerIndex 1 selects the second skin, WhiteTiger. CurrentLevel 2 selects Level 2, which
		// sits at index 1 and has an Enemy goal, so the total reads 2 and the goal image shows
		// spriteEnemy.
		PlayerPrefs.SetInt("PlayerIndex", 1);
		PlayerPrefs.SetInt("CurrentLevel", 2);
		GamePlayUpdated level = Scenes.GamePlay(1);
		// This is set before any frame runs, so Awake and Start already see false and the saved
		// CurrentLevel chooses the level instead of lvl_no.
		level.setPrefs = false;
		Scenes.Play(0.1f);
		Assert.True(level.levels[1].item.activeSelf);
		Assert.Equal("WhiteTiger", level.players.GetComponent<SkinnedMeshRenderer>().material.name);
		Assert.Equal(GameObject.FindWithTag("Position").transform.position, level.players.transform.position);
		Assert.Same(level.spriteEnemy, level.imgCount.GetComponent<Image>().sprite);
		Assert.Equal("2", level.txt_total.text);
		// The instruction builds up over time: after 6 frames only two letters show, and after one
		// more second the whole line and the OK button are there.
		Assert.Equal("Fi", level.txt_Ins.text);
		Assert.False(level.btnOK.activeSelf);
		Scenes.Play(1);
		Assert.Equal("Find food.", level.txt_Ins.text);
		Assert.True(level.btnOK.activeSelf);
		Assert.Equal("", level.txt_time.text);
		level.Ok();
		Scenes.Play(1);
		// The clock stays empty until Ok, then counts in mm:ss, starting at 01 or 02 minutes.
		Assert.Matches(@"^0[12]:\d\d$", level.txt_time.text);
	}

	[Fact]
	public void ClockCountsDownThenTimeOutFails()
	{
		PlayerPrefs.SetInt("TotalScore", 100);
		// Begin(1, 2) gives a two-second clock, so half a second leaves 00:01 and four more
		// seconds reach 00:00.
		GamePlayUpdated level = Begin(1, 2);
		GamePlayUpdated._xp = 7;
		Scenes.Play(0.5f);
		Assert.Equal("00:01", level.txt_time.text);
		Scenes.Play(4);
		Assert.Equal("00:00", level.txt_time.text);
		Assert.Contains("sound LevelFail", log.ToString());
		// The failure adds the 7 XP to the saved 100, giving 107, while the fail text shows 0.
		Assert.Equal(107, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal("0", level.txt_LvlFail.text);
		Assert.True(level.pnlFailed.activeSelf);
	}

	// Begins the level and reaches its goal: XP on odd levels, enemies on even ones.
	GamePlayUpdated Win(int lvl, float seconds = 150)
	{
		GamePlayUpdated level = Begin(lvl, seconds);
		// Odd levels have an XP goal and even levels an Enemy goal, as Scenes builds them. The
		// goal is set directly, and six seconds give the level time to notice it.
		if (lvl % 2 == 1) GamePlayUpdated._xp = 100;
		else GamePlayUpdated._countEnemies = 2;
		Scenes.Play(6);
		return level;
	}

	[Fact]
	public void TimeOutAfterWinDoesNotFail()
	{
		// The two-second clock runs out during the six seconds played after the win, yet no fail
		// panel and no fail sound follow.
		GamePlayUpdated level = Win(1, 2);
		Assert.True(level.pnlLevelUp.activeSelf);
		Assert.False(level.pnlFailed.activeSelf);
		Assert.DoesNotContain("LevelFail", log.ToString());
	}

	[Fact]
	public void XpGoalWinsLevel()
	{
		GamePlayUpdated level = Win(1);
		Assert.Same(level.spriteXP, level.imgCount.GetComponent<Image>().sprite);
		Assert.Equal("100", level.txt_total.text);
		Assert.Contains("sound LevelUp", log.ToString());
		Assert.True(level.pnlLevelUp.activeSelf);
		// The score has a random part, so only its range is checked, and the level-up text must
		// equal the saved total.
		Assert.InRange(PlayerPrefs.GetInt("TotalScore"), 230, 249);
		Assert.Equal(PlayerPrefs.GetInt("TotalScore").ToString(), level.txt_LvlUp.text);
	}

	[Fact]
	public void EnemyGoalWinsLevel()
	{
		GamePlayUpdated level = Win(2);
		Assert.Contains("sound LevelUp", log.ToString());
		Assert.True(level.pnlLevelUp.activeSelf);
		Assert.InRange(PlayerPrefs.GetInt("TotalScore"), 30, 49);
	}

	[Fact]
	public void RatingPromptOnFourthLevelThenCancelOrRateLevelsUp()
	{
		GamePlayUpdated level = Begin(4);
		// Level 4 is won with 2 enemies and 60 XP. The rating panel appears in place of the
		// level-up panel until CancelRate or LvlUpRate is called.
		GamePlayUpdated._countEnemies = 2;
		GamePlayUpdated._xp = 60;
		Scenes.Play(6);
		Assert.True(level.pnlLvlUpRate.activeSelf);
		Assert.False(level.pnlLevelUp.activeSelf);
		string shown = level.txt_LvlUp.text;
		Assert.InRange(PlayerPrefs.GetInt("TotalScore"), 90, 109);
		level.CancelRate();
		Scenes.Play(1);
		Assert.DoesNotContain("OpenURL", log.ToString());
		Assert.Equal(shown, PlayerPrefs.GetInt("TotalScore").ToString());
		Assert.Equal(shown, level.txt_LvlUp.text);
		Assert.True(level.pnlLevelUp.activeSelf);
		// Win begins a fresh level 4, so the rate path starts again from the prompt.
		level = Win(4);
		level.LvlUpRate();
		Scenes.Play(1);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", log.ToString());
		Assert.True(level.pnlLevelUp.activeSelf);
	}

	[Fact]
	public void RatingPromptSkipsThirdLevel()
	{
		GamePlayUpdated level = Win(3);
		Assert.False(level.pnlLvlUpRate.activeSelf);
		Assert.True(level.pnlLevelUp.activeSelf);
	}

	[Fact]
	public void OkShowsInterstitialOnFirstOkThenEveryFourth()
	{
		// ads starts at 0 when the game starts; earlier tests have pressed Ok.
		typeof(GamePlayUpdated).GetField("ads", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		GamePlayUpdated level = Begin(1);
		// Split returns one piece more than the number of matches, so a log holding "interstitial
		// 0" twice splits into 3 pieces and counts 2.
		int Shown() => log.ToString().Split("interstitial 0").Length - 1;
		// One interstitial is logged before any Ok here. Three more Oks add none, and the fourth
		// adds the second.
		Assert.Equal(1, Shown());
		for (int i = 0; i < 3; i++) level.Ok();
		Assert.Equal(1, Shown());
		level.Ok();
		Assert.Equal(2, Shown());
	}

	[Fact]
	public void PauseStopsClockAndResumeRestartsIt()
	{
		GamePlayUpdated level = Begin(1);
		Scenes.Play(1);
		level.Pause();
		string clock = level.txt_time.text;
		Scenes.Play(2);
		// A timeScale near zero makes each Frame's deltaTime near zero, so the clock text stands
		// still.
		Assert.True(Time.timeScale < 0.001f);
		Assert.Equal(clock, level.txt_time.text);
		Assert.True(level.pnlPause.activeSelf);
		level.Resume();
		Scenes.Play(2);
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(clock, level.txt_time.text);
		Assert.False(level.pnlPause.activeSelf);
	}

	[Fact]
	public void RestartReloadsLevelAndHomeLoadsMenu()
	{
		GamePlayUpdated level = Begin(1);
		level.Restart();
		Assert.Contains("interstitial 2", log.ToString());
		// The reload destroyed the old level object, so the stub's bool conversion gives false.
		Assert.False(level);
		Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
		Begin(1).Home();
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void NextLevelRecordsStarsAndUnlocksNext()
	{
		GamePlayUpdated level = Begin(2);
		level.NextLevel();
		Assert.Contains("interstitial 1", log.ToString());
		// LevelManger stores Level2Stars and raises UnlockedLevels to 2 + 1 = 3, because the
		// stored value was not above 2.
		Assert.Equal(3, PlayerPrefs.GetInt("Level2Stars"));
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
	}
}
