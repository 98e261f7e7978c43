/*
 * Calls level rules directly on a running level, or plays short edge cases, to pin down the
 * branches that the job tests rest on: exact kill counts, shot goals, one unlock per load, the
 * last round and animals that come back.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
	[Fact]
	public void CheckLevelKillsNeedsTheExactCountAndEveryShotGoal()
	{
		Start("Level3");
		LevelManager level = LevelManager.instance;
		// Level3 needs exactly 2 kills and one body shot: 3 kills fail, 2 kills without the body
		// shot fail and log one LevelFailed, and an added head-shot goal must also be met.
		level.animalKilled = 3;
		Assert.Equal(0, level.CheckLevelKills());
		level.animalKilled = 2;
		Assert.Equal(0, level.CheckLevelKills());
		Assert.Equal(1, Count("LevelFailed"));
		level.bodyShots = 1;
		Assert.Equal(1, level.CheckLevelKills());
		level.headShotRequired = 1;
		Assert.Equal(0, level.CheckLevelKills());
		level.headShots = 1;
		Assert.Equal(1, level.CheckLevelKills());
	}

	[Fact]
	public void LevelUnlockingHappensOncePerLoadFromTheSavedLevel()
	{
		Start("Level2");
		LevelManager.instance.LevelUnlocking();
		// From Level2 a saved 0 is not raised; from Level1 it becomes 1 and unlocks the second
		// button, and a second call in the same load changes nothing.
		Assert.Equal(0, PlayerPrefs.GetInt("unlockedlevel"));
		Start("Level1");
		LevelManager.instance.LevelUnlocking();
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedlevel"));
		Assert.True(Gui.levelButtons[1].interactable);
		PlayerPrefs.SetInt("unlockedlevel", 0);
		LevelManager.instance.LevelUnlocking();
		Assert.Equal(0, PlayerPrefs.GetInt("unlockedlevel"));
	}

	[Fact]
	public void TheLastRoundFailsTheLevelUnlessTheClipIsInfinite()
	{
		PlayerPrefs.SetInt("gunIndex", 2);
		Begin("Level1", "GuiManager.Shoot", "wait 1.1");
		// The Machine's 100-round clip shows as Infinite and firing it does not end the level; the
		// Rifle's sixth and last round does.
		Assert.Equal("Infinite", Gui.bulletsLeft.text);
		Assert.Equal(3, Gui.currentPanel);
		PlayerPrefs.SetInt("gunIndex", 0);
		Begin("Level1");
		Do("GuiManager.Shoot", "GuiManager.Shoot", "GuiManager.Shoot", "GuiManager.Shoot", "GuiManager.Shoot", "wait 1.1");
		Assert.Equal("1", Gui.bulletsLeft.text);
		Assert.Equal(3, Gui.currentPanel);
		Do("GuiManager.Shoot", "wait 1.1");
		Shown(5);
	}

	[Fact]
	public void AnimalsShotRunningComeBackOnlyInLevelsTenToTwelve()
	{
		foreach ((string scene, bool back) in new[] { ("Level9", false), ("Level10", true) })
		{
			// A deer shot after it has fled comes back after 5 s in Level10 but stays dead in
			// Level9.
			Start(scene, "GuiManager.OnBegin", "wait 0.6", "GuiManager.Shoot", "wait 0.1", "aim Deer1", "GuiManager.Shoot");
			DeerAnimator deer = Get<DeerAnimator>("Deer1");
			Assert.True(deer.isDead);
			Do("wait 5.1");
			Assert.Equal(back, (bool)deer);
			Assert.Equal(!back, deer.isDead);
		}
	}
}
