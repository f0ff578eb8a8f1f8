using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with nothing saved and no key held, and gathers in log what the stand-ins say.
public abstract class SceneTest
{
	protected readonly StringWriter log = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Input.held.Clear();
	}

	// Builds a level with a clock of the given seconds, lets its instruction type out and presses Ok.
	protected static GamePlayUpdated Begin(int lvl, float seconds = 150)
	{
		GamePlayUpdated level = Scenes.GamePlay(lvl);
		GamePlayUpdated.LevelSetting setting = level.levels[lvl - 1].LevelSetting;
		setting.levelTimeStartRange = setting.levelTimeEndRange = seconds;
		Scenes.Play(1);
		level.Ok();
		return level;
	}
}
