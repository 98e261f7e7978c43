/*
 * Holds one level's goals and progress: required kills, headshots and bodyshots, compared against
 * counters that other scripts increment. While GuiManager shows play panel 3, Update runs the
 * countdown, fills the time indicator and fails the level at zero. CheckLevelKills decides win or
 * fail when kills reach the requirement, and LevelUnlocking advances the saved "unlockedlevel"
 * that enables level buttons.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
	private static LevelManager Instance = null;
	public int currentlevelNo;
	public Int32 killsRequired;
	public Int32 headShotRequired;
	public Int32 bodyShotRequired;
	public Int32 animalKilled;
	public Int32 headShots;
	public Int32 bodyShots;
	public bool onceFlag = false;
	public bool isLevelCompleted = false;
	public float levelTimer = 0;
	private float levelTimeAvailable;
	public string levelDescription;
	public GameObject animalParentObj;

	public static LevelManager instance
	{
		get
		{
			return Instance;
		}
	}

	void Awake()
	{
		Instance = this;
		// Animals stay inactive until GuiManager.ActivateAnimal enables their parent after play
		// begins.
		if (animalParentObj)
		{
			animalParentObj.SetActive(false);
		}
	}

	void Start()
	{
		Debug.Log("UnlockedLevel " + PlayerPrefs.GetInt("unlockedlevel"));
		// The inspector value of levelTimer is the full time, kept here as the denominator for the
		// fill bar.
		levelTimeAvailable = levelTimer;
		ResetLevelButtons();
		isLevelCompleted = false;
		onceFlag = true;
		ShowResults();
	}

	void Update()
	{
		if (GuiManager.instance.currentPanel == 3)
		{
			levelTimer -= Time.deltaTime;

			GuiManager.instance.timeIndicator.fillAmount = levelTimer / levelTimeAvailable;

			// Hides the play panel directly; currentPanel still reads 3 until OnGameOver sets
			// panel 5 a second later.
			if (levelTimer < 0)
			{
				GuiManager.instance.uiPanels[3].SetActive(false);
				GuiManager.instance.OnLevelFailedDM();
			}

			// The indicator's animator plays when under a quarter of the time remains; with 60 s
			// in total, that starts below 15 s.
			if (levelTimer < levelTimeAvailable / 4)
			{
				GuiManager.instance.timeIndicator.gameObject.GetComponentInParent<Animator>().enabled = true;
			}
			else
			{
				GuiManager.instance.timeIndicator.gameObject.GetComponentInParent<Animator>().enabled = false;
			}
		}
	}

	public void LoadLevel(Int32 levelNo)
	{
		SoundManager.instance.ButtonAudioSource.Play();
		currentlevelNo = levelNo;
		SceneManager.LoadScene(levelNo);
		GuiManager.instance.SetUiPanels(2);
	}

	public int CheckLevelKills()
	{
		Debug.Log("Check Animal Killed	");
		ShowResults();
		// Goals are judged only on the kill that makes animalKilled equal killsRequired. Any
		// headshot or bodyshot shortfall fails the level, and a requirement of zero is skipped.
		if (killsRequired == animalKilled)
		{
			isLevelCompleted = true;
			Debug.Log("isLevelCompleted 1 " + isLevelCompleted);
			if (headShotRequired > 0)
			{
				if (headShotRequired <= headShots)
				{
					isLevelCompleted = true;
					Debug.Log("isLevelCompleted 2 " + isLevelCompleted);
				}
				else
				{
					GuiManager.instance.OnLevelFailedDM();
					Debug.Log("LevelFailed");
					return 0;
				}
			}

			if (bodyShotRequired > 0)
			{
				if (bodyShotRequired <= bodyShots)
				{
					isLevelCompleted = true;
					Debug.Log("isLevelCompleted 3 " + isLevelCompleted);
				}
				else
				{
					GuiManager.instance.OnLevelFailedDM();
					Debug.Log("LevelFailed");
					return 0;
				}
			}

			if (isLevelCompleted)
			{
				GuiManager.instance.OnLevelCompleteDM();
				Debug.Log("LevelComplete");
				return 1;
			}
		}

		return 0;
	}

	public void StartLevel()
	{
		SceneManager.LoadScene("MainScene");
	}

	public void LevelUnlocking()
	{
		// Only completing the highest unlocked level unlocks the next: with unlockedlevel 2,
		// finishing build index 3 raises it to 3.
		if (SceneManager.GetActiveScene().buildIndex == PlayerPrefs.GetInt("unlockedlevel") + 1)
		{
			if (onceFlag)
			{
				Debug.Log("LevelUnlocked");
				PlayerPrefs.SetInt("unlockedlevel", PlayerPrefs.GetInt("unlockedlevel") + 1);
				ResetLevelButtons();
				onceFlag = false;
			}
		}
	}

	public void ResetLevelButtons()
	{
		for (Int32 i = 0; i < GuiManager.instance.levelButtons.Length; i++)
		{
			// Button i is enabled for each i up to unlockedlevel, so a value of 0 leaves only the
			// first button open.
			if (i <= PlayerPrefs.GetInt("unlockedlevel"))
			{
				GuiManager.instance.levelButtons[i].interactable = true;
			}
			else
			{
				GuiManager.instance.levelButtons[i].interactable = false;
			}
		}
	}
	public void ShowResults()
	{
		GuiManager.instance.descriptionText.text = "" + levelDescription;
		GuiManager.instance.totalkillsRequired.text = "" + animalKilled + " / " + killsRequired;
		GuiManager.instance.totalbodyShotsRequired.text = "" + bodyShots;
		GuiManager.instance.totalheadShotsRequired.text = "" + headShots;
	}
}
