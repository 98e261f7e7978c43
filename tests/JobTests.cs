/*
 * Plays each job as a user would: saved values are set through PlayerPrefs, a scene opens, and
 * commands in Example's syntax drive it through the Play helpers. The assertions then read GUI
 * fields, saved values and objects from the scenes Example builds. The expected numbers trace back
 * to that setup: clip sizes, zoom steps, gun prices, level goals and positions. Timings depend on
 * waits, so a value is checked just before and just after the moment it should change.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, played from the start.</summary>
public class JobTests : Play
{
	[Fact]
	public void Job01_MainMenuOpens()
	{
		PlayerPrefs.SetInt("totalcurrency", 900);
		PlayerPrefs.SetInt("unlockedlevel", 2);
		Start("MainMenu");
		Shown(0);
		Assert.Equal("900", Gui.totalCurrencyOnMenu.text);
		Assert.Equal("900", Gui.totalCurrencyOnGunSelection.text);
		Assert.Equal("Version 1.0", Gui.aboutUsVersionText.text);
		// With unlockedlevel 2 the first three level buttons are interactable and the fourth is
		// not.
		Assert.Equal(new[] { true, true, true, false }, Gui.levelButtons.Take(4).Select(b => b.interactable));
		// The hint image is still up at 9.9 seconds and gone by 10.1.
		Do("wait 9.9");
		Assert.True(Gui.hintImage.activeSelf);
		Do("wait 0.2");
		Assert.False(Gui.hintImage.activeSelf);
	}

	[Fact]
	public void Job02_MenuNavigation()
	{
		Start("MainMenu", "GuiManager.OnPlay");
		Shown(1);
		Assert.True(SoundManager.instance.ButtonAudioSource.isPlaying);
		Assert.False(GunSelection.instance.MainCam.activeSelf);
		Do("key Escape");
		Shown(0);
		Do("GuiManager.OnEquip", "key Escape");
		Shown(2);
		Assert.True(GunSelection.instance.MainCam.activeSelf);
		Do("GuiManager.OnAboutUs");
		Shown(8);
		Assert.Equal(1, Count("Ad: banner"));
		Assert.Equal(3, Count("Ad: interstitial"));
		Do("GuiManager.OnAboutUsBack", "GuiManager.ShowSpecsPanel 1");
		Shown(0);
		Assert.Equal(new[] { false, true, false }, Gui.specsPanels.Select(p => p.activeSelf));
		Do("GuiManager.OnQuit");
		Assert.True(Engine.quit);
		// Engine.quit is cleared so the check after Escape can see it set again.
		Engine.quit = false;
		Do("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Job03_ChooseGun()
	{
		PlayerPrefs.SetInt("locklevelgun2", 1);
		// The SwitchGun argument acts as a step, so 0 + 2 - 1 shows the Sniper at index 1, priced
		// 500 in gunPrices.
		Start("MainMenu", "GuiManager.SwitchGun 2", "GuiManager.SwitchGun -1");
		Assert.Equal(new[] { false, true, false }, Gui.gunHanddle.Guns.Select(g => g.gameObject.activeSelf));
		Assert.Equal("500", Gui.gunPriceOnSelection.text);
		Assert.True(Gui.buyButton.gameObject.activeSelf);
		// gunIndex keeps the owned Machine, marked by locklevelgun2, while the unbought Sniper is
		// only shown.
		Assert.Equal(2, PlayerPrefs.GetInt("gunIndex"));
		Do("GuiManager.SwitchGun -1");
		Assert.False(Gui.buyButton.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("gunIndex"));
		Do("GuiManager.SwitchGun 2", "GuiManager.LoadLevel 1", "wait 0.2");
		Assert.Equal(2, Gui.gunHanddle.GunIndex);
		Assert.True(Gui.gunHanddle.Guns[2].gameObject.activeSelf);
	}

	[Fact]
	public void Job04_BuyGun()
	{
		PlayerPrefs.SetInt("totalcurrency", 499);
		// 499 is one short of the Sniper's 500, so nothing is spent and the buy button stays.
		Start("MainMenu", "GuiManager.SwitchGun 1", "GuiManager.BuyGun");
		Assert.Equal(499, PlayerPrefs.GetInt("totalcurrency"));
		Assert.True(Gui.buyButton.gameObject.activeSelf);
		PlayerPrefs.SetInt("totalcurrency", 600);
		// 600 - 500 leaves 100; the gun is marked as owned and becomes the saved choice.
		Do("GuiManager.BuyGun");
		Assert.Equal("100", Gui.totalCurrencyOnGunSelection.text);
		Assert.Equal(1, PlayerPrefs.GetInt("locklevelgun1"));
		Assert.Equal(1, PlayerPrefs.GetInt("gunIndex"));
		Assert.False(Gui.buyButton.gameObject.activeSelf);
	}

	[Fact]
	public void Job05_LoadLevel()
	{
		Start("MainMenu", "GuiManager.LoadLevel 3");
		Shown(11);
		Do("wait 0.04");
		// The bar, which Common set to 0, is half full after 0.04 s, and Level3 runs after 0.08 s.
		Assert.Equal(0.5f, Gui.loadingBar.fillAmount);
		Do("wait 0.04");
		Assert.Equal("Level3", Scene());
		Do("GuiManager.LoadTerrain Level5", "wait 0.1");
		Assert.Equal("Level5", Scene());
		Do("LevelManager.LoadLevel 7");
		Assert.Equal("Level7", Scene());
		// StartLevel opens MainScene, the scene Example builds with Level(13).
		Do("LevelManager.StartLevel");
		Assert.Equal("MainScene", Scene());
	}

	[Fact]
	public void Job06_BeginLevel()
	{
		PlayerPrefs.SetInt("gunIndex", 1);
		Start("Level1");
		Shown(12);
		Assert.Equal(0, Time.timeScale);
		// The Sniper's three zoom steps (30, 15, 8) give slider indices 0 to 2.
		Assert.Equal(2, Gui.zoomSlider.maxValue);
		Do("GuiManager.OnBegin", "wait 0.4");
		Shown(3);
		Assert.Equal(1, Time.timeScale);
		// The animals stay off until between 0.4 and 0.6 seconds after OnBegin.
		Assert.False(LevelManager.instance.animalParentObj.activeSelf);
		Do("wait 0.2");
		Assert.True(LevelManager.instance.animalParentObj.activeSelf);
		Assert.True(Gui.actionCam.activeSelf);
		// The bullet count starts at the Sniper's ClipSize of 10.
		Assert.Equal("10", Gui.bulletsLeft.text);
	}

	[Fact]
	public void Job07_Move()
	{
		Start("Level1", "GuiManager.OnBegin", "GuiManager.Walk");
		Transform player = Gui.FPSmotor.transform;
		// Walking moves the player 0.1 along z at once; precision 3 compares to three decimals.
		Assert.Equal(0.1f, player.position.z, 3);
		Do("GuiManager.Run", "wait 0.3");
		Assert.InRange(player.position.z, 2.8f, 3.4f);
		Assert.False(Gui.runFlag);
		Assert.True(SoundManager.instance.FootstepsAudioSource.isPlaying);
		Do("GuiManager.Stop");
		Assert.False(SoundManager.instance.FootstepsAudioSource.isPlaying);
	}

	[Fact]
	public void Job08_Shoot()
	{
		Begin("Level1", "aim Deer1", "GuiManager.Shoot");
		DeerAnimator deer = Get<DeerAnimator>("Deer1");
		// 5 is the Rifle's ClipSize of 6 less the one shot.
		Assert.Equal("5", Gui.bulletsLeft.text);
		Assert.Equal("death", deer.GetComponent<Animation>().clipName);
		Assert.False(deer.GetComponent<MapMarker>().isActive);
		Assert.Equal(1, LevelManager.instance.animalKilled);
		Assert.Equal("1", Gui.totalbodyShotsRequired.text);
		Assert.Equal("run", Get<Animation>("Deer2").clipName);
		Do("wait 5.1");
		// Five seconds after the kill the deer's object has been removed, so its component's
		// implicit bool is false.
		Assert.False(deer);
		// The marker is switched off by hand so the next assertion proves that the head shot
		// turned it on again.
		Gui.headShot.SetActive(false);
		Do("aim Deer3Head", "GuiManager.Shoot");
		Assert.Equal("1", Gui.totalheadShotsRequired.text);
		Assert.True(Gui.headShot.activeSelf);
		Assert.Equal("hit", Get<AudioSource>("Deer3").clip.name);
	}

	[Fact]
	public void Job09_Zoom()
	{
		Start("Level1", "GuiManager.OnBegin", "GuiManager.Zoom");
		Assert.True(Gui.zoomSlider.gameObject.activeSelf);
		// The Rifle's first zoom step is 40, and ZoomIn goes on to its last, 20.
		Assert.Equal(40, Camera.main.fieldOfView);
		Do("GuiManager.ZoomIn");
		Assert.Equal(20, Camera.main.fieldOfView);
		// ZoomOut followed by setting the slider to 1 lands on index 1 again, which is 20.
		Do("GuiManager.ZoomOut", "Slider.value 1");
		Assert.Equal(20, Camera.main.fieldOfView);
		Do("GuiManager.Zoom");
		Assert.False(Gui.zoomSlider.gameObject.activeSelf);
		// Leaving zoom restores 60, the default field of view of the camera.
		Assert.Equal(60, Camera.main.fieldOfView);
	}

	[Fact]
	public void Job10_LevelGoals()
	{
		// Deer1 and the Hunter are the two kills Level1 needs, and the success panel 6 follows
		// only after about three seconds.
		Begin("Level1", "aim Deer1", "GuiManager.Shoot", "aim Hunter", "GuiManager.Shoot", "wait 2.9");
		Assert.Equal(3, Gui.currentPanel);
		Do("wait 0.2");
		Shown(6);
		Assert.Equal(700, PlayerPrefs.GetInt("totalcurrency"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedlevel"));
		// Level2 also needs a head shot, so the same two body kills fail it: panel 5 and a video
		// ad.
		Begin("Level2", "aim Deer1", "GuiManager.Shoot", "aim Hunter", "GuiManager.Shoot", "wait 1.1");
		Shown(5);
		Assert.Equal(1, Count("Ad: video"));
	}

	[Fact]
	public void Job11_LevelTimer()
	{
		// A second spent on panel 8 leaves the timer at its full 40, so the timer does not count
		// while that panel is shown.
		Start("Level1", "GuiManager.OnBegin", "GuiManager.SetUiPanels 8", "wait 1");
		Assert.Equal(40, LevelManager.instance.levelTimer);
		Do("GuiManager.SetUiPanels 3", "wait 20");
		// 20 of 40 seconds gone leaves the indicator about half full, compared to one decimal.
		Assert.Equal(0.5f, Gui.timeIndicator.fillAmount, 1);
		Assert.False(Gui.timeIndicator.GetComponentInParent<Animator>().enabled);
		Do("wait 11");
		// The bar's animator is off after 20 counted seconds and on after 31, with 9 left.
		Assert.True(Gui.timeIndicator.GetComponentInParent<Animator>().enabled);
		Do("wait 10.2");
		// At 41.2 counted seconds the 40-second limit has passed, and the game-over panel 5 shows.
		Shown(5);
	}

	[Fact]
	public void Job12_Pause()
	{
		// Losing focus before OnBegin leaves the start panel 12 up.
		Start("Level1", "focus false");
		Shown(12);
		Do("GuiManager.OnBegin", "GuiManager.OnPause");
		Shown(4);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Hunt 2 animals", Gui.missionDescriptionOnPause.text);
		Do("GuiManager.OnResume");
		Shown(3);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Count("Ad: interstitial"));
		// Escape pauses as OnPause does but also shows an interstitial; OnPause and OnResume
		// showed none.
		Do("key Escape");
		Shown(4);
		Assert.Equal(1, Count("Ad: interstitial"));
		Do("key Escape");
		Shown(3);
		// Losing focus while playing pauses the game.
		Do("focus false");
		Shown(4);
	}

	[Fact]
	public void Job13_AfterLevel()
	{
		// Restarting after a game over reloads Level3 on its start panel.
		Start("Level3", "GuiManager.OnBegin", "GuiManager.OnGameOver", "wait 0.2", "GuiManager.OnRestart", "wait 0.02");
		Assert.Equal("Level3", Scene());
		Shown(12);
		Assert.True(Gui.NextButton.interactable);
		Do("GuiManager.OnNext", "wait 0.1");
		Assert.Equal("Level4", Scene());
		Do("GuiManager.OnMainMenu");
		Assert.Equal("MainMenu", Scene());
		// Level12 is the last level, so there is no next one to offer.
		Start("Level12");
		Assert.False(Gui.NextButton.interactable);
	}

	[Fact]
	public void Job14_AnimalsMove()
	{
		Begin("Level1");
		DeerAnimator walker = Get<DeerAnimator>("Deer2");
		DeerAnimator idle = Get<DeerAnimator>("Deer1");
		Vector3 from = walker.transform.position;
		Do("wait 1");
		// In one second the walking deer covers half its speed, compared to one decimal.
		Assert.Equal(walker.speed / 2, Vector3.Distance(from, walker.transform.position), 1);
		Assert.Equal("walk", walker.GetComponent<Animation>().clipName);
		Assert.Equal(idle.initialposition, idle.transform.position);
		// A shot fired without aiming sets the idle deer running a full speed's distance in a
		// second.
		Do("GuiManager.Shoot", "wait 1");
		Assert.Equal(idle.speed, Vector3.Distance(idle.initialposition, idle.transform.position), 0);
		// Put at z 99, beside the target at z 100, the deer is sent back to its start in Level1,
		// but in Level11 the same move fails the level.
		walker.transform.position = new Vector3(0, 0, 99);
		Do("wait 0.02");
		Assert.Equal(walker.initialposition, walker.transform.position);
		Begin("Level11");
		Get<Transform>("Deer2").position = new Vector3(0, 0, 99);
		Do("wait 0.02");
		Shown(5);
	}

	[Fact]
	public void Job15_HuntingAnimal()
	{
		Begin("Level1");
		Transform hunter = Get<Transform>("Hunter");
		NavMeshAgent agent = hunter.GetComponent<NavMeshAgent>();
		// Far off the hunter walks at 1.5; at 20 units from the player it runs at 7.5, still does
		// at 6.5, and at 5 it stops.
		Assert.Equal(1.5f, agent.speed);
		Assert.Equal("walk", hunter.GetComponent<Animation>().clipName);
		hunter.position = new Vector3(0, 0, 20);
		Do("wait 0.02");
		Assert.Equal(7.5f, agent.speed);
		Assert.Equal("run", hunter.GetComponent<Animation>().clipName);
		hunter.position = new Vector3(0, 0, 6.5f);
		Do("wait 0.02");
		Assert.Equal(7.5f, agent.speed);
		hunter.position = new Vector3(0, 0, 5);
		Do("wait 0.02", "NavigationScript.LookAtPlayer");
		Assert.Equal(0, agent.speed);
		// Looking from z 5 back at the player near the origin gives a forward of about -1 along z.
		Assert.Equal(-1, hunter.forward.z, 3);
	}

	[Fact]
	public void Job16_PlayerHealth()
	{
		Start("Level1", "GuiManager.OnBegin", "PlayerHealth.ReduceHealth", "PlayerHealth.ReduceHealth");
		PlayerHealth health = PlayerHealth.instance;
		// Two hits with damageFactor 5 against playerHealth 10, both set in Level, leave panel 3
		// up while the two bounds swap within 2.1 s; a third hit shows panel 5.
		Assert.Equal((0f, 10f), (health.minimum, health.maximum));
		Shown(3);
		Do("wait 2.1");
		Assert.Equal((10f, 0f), (health.minimum, health.maximum));
		Do("PlayerHealth.ReduceHealth");
		Shown(5);
	}

	[Fact]
	public void Job17_AnimalSounds()
	{
		Begin("Level1");
		RandomlyActivate sounds = Get<RandomlyActivate>("Deer3");
		// The looping sound is one of the two zombieSounds clips set in Level.
		Assert.True(sounds.zombieAD.isPlaying && sounds.zombieAD.loop);
		Assert.Contains(sounds.zombieAD.clip, sounds.zombieSounds);
		Do("RandomlyActivate.HitSound");
		Assert.Equal(sounds.hitSound, sounds.zombieAD.clip);
		Assert.False(sounds.zombieAD.loop);
	}

	[Fact]
	public void Job18_CameraShake()
	{
		Start("Level1", "GuiManager.OnBegin");
		CameraShake shake = Camera.main.GetComponent<CameraShake>();
		// A shake of 0.5 s moves the camera's local offset within shakeAmount at 0.2 s and returns
		// it to zero by 0.6 s.
		shake.shakeDuration = 0.5f;
		Do("wait 0.2");
		Assert.NotEqual(new Vector3(), shake.transform.localPosition);
		Assert.InRange(shake.transform.localPosition.magnitude, 0, shake.shakeAmount);
		Do("wait 0.4");
		Assert.Equal(new Vector3(), shake.transform.localPosition);
	}

	[Fact]
	public void Job19_Intro()
	{
		Start("Intro", "wait 2.1");
		IntroAnimManager intro = Get<IntroAnimManager>("Intro");
		Assert.True(intro.image1.activeSelf && intro.phone.activeSelf && !intro.image2.activeSelf);
		Do("wait 8");
		Assert.True(intro.image2.activeSelf && !intro.phone.activeSelf && !intro.reply.activeSelf);
		Do("wait 8");
		Assert.True(intro.reply.activeSelf);
		// Single frames are stepped until the intro hands over to the menu, which must happen
		// between 19.5 and 19.8 seconds.
		while (Scene() == "Intro")
		{
			Engine.Frame();
		}
		Assert.InRange(Time.time, 19.5f, 19.8f);
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("fisrtplay"), PlayerPrefs.GetInt("gamestart")));
		Assert.Equal("MainMenu", Scene());
	}

	[Fact]
	public void Job20_TimeLeft()
	{
		Start("Level1");
		FindTimeLeft clock = FindTimeLeft.instance;
		Assert.Equal(20, clock.time);
		clock.time = 25;
		// Both expected values come from the current clock, and they differ by exactly 3600
		// seconds between time 25 and time 0.
		Assert.Equal((24 - DateTime.Now.Hour) * 3600 + (60 - DateTime.Now.Minute) * 60, clock.getTimer());
		clock.time = 0;
		Assert.Equal((23 - DateTime.Now.Hour) * 3600 + (60 - DateTime.Now.Minute) * 60, clock.getTimer());
	}

	[Fact]
	public void Job21_ScoreAndEffects()
	{
		PlayerPrefs.SetInt("highscore", 1);
		Begin("Level1", "aim Deer1", "GuiManager.Shoot", "GuiManager.SaveScore");
		// One kill does not beat the saved high score of 1, so the text stays empty; the second
		// kill makes 2, which is both shown and saved.
		Assert.Equal("", Gui.highScore.text);
		Do("aim Hunter", "GuiManager.Shoot", "GuiManager.SaveScore");
		Assert.Equal("2", Gui.highScore.text);
		Assert.Equal(2, PlayerPrefs.GetInt("highscore"));
		Gui.headShot.SetActive(false);
		Do("GuiManager.ShowHeadShot");
		Assert.True(Gui.headShot.activeSelf);
		Start("MainMenu", "GuiManager.OnAboutUs");
		Camera.main.fieldOfView = 30;
		// SkipVideo stops the camera animator, restores a field of view of 60 and returns to panel
		// 0.
		Do("GuiManager.SkipVideo");
		Assert.False(Camera.main.GetComponent<Animator>().enabled);
		Assert.Equal(60, Camera.main.fieldOfView);
		Shown(0);
		PlayerPrefs.SetInt("gamestart", 0);
		Do("GuiManager.CamAnimatorOff");
		Assert.Equal(1, PlayerPrefs.GetInt("gamestart"));
	}

	[Fact]
	public void Job22_GameOver()
	{
		Begin("Level1", "GuiManager.OnGameOver");
		Shown(5);
		Assert.False(Gui.actionCam.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// Time stops and the interstitial appears only after a delay of about a tenth of a second.
		Do("wait 0.12");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count("Ad: interstitial"));
	}
}
