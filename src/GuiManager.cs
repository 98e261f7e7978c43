/*
 * Acts as a singleton UI controller that shows one panel of uiPanels at a time, records it in
 * currentPanel, and forwards on-screen button presses to the player's FPSController and
 * GunHanddle. Other scripts read currentPanel (3 during play, 4 while paused) and call its
 * game-over and level-complete handlers. It also buys and selects guns through PlayerPrefs keys,
 * pauses with Time.timeScale, shows ads on menu transitions, and loads scenes asynchronously
 * behind a loading bar.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class GuiManager : MonoBehaviour
{
	private static GuiManager Instance = null;
	public GameObject[] uiPanels;
	public GameObject[] specsPanels;

	//level data
	public GunHanddle gunHanddle;
	public FPSController FPSmotor;
	public Slider zoomSlider;
	public GameObject actionCam;
	public Button NextButton;
	public Button buyButton;
	public Button[] levelButtons;
	public int currentPanel;

	public Text aboutUsVersionText;
	public int monstersKilled = 0;
	public float moveForward = 0;
	public Text level6Kills;
	public Text gunPriceOnSelection;
	public Text descriptionText;
	public Text highScore;
	public Text bulletsLeft;
	public Text missionDescriptionOnPause;
	public Text totalCurrencyOnMenu;
	public Text totalCurrencyOnGunSelection;
	public Text totalkillsRequired;
	public Text totalheadShotsRequired;
	public Text totalbodyShotsRequired;
	public GameObject headShot;
	public GameObject hintImage;
	public GameObject ZoomInImage;
	public GameObject ZoomOutImage;
	public GameObject removeAdsButton;
	public bool runFlag;
	public bool isFireSound;
	public ScrollRect textDesc;
	private int adCounter;
    private AsyncOperation loadingProgress;
    private bool isLoading;
    public Image loadingBar;
	public Image timeIndicator;
    public static GuiManager instance
	{
		get
		{
			return Instance;
		}
	}

	void Awake()
	{
		Instance = this;
	}
	void OnApplicationQuit()
	{

	}

	/// <summary>
	/// Losing focus during play (panel 3 active) stops movement and opens the pause panel.
	/// </summary>
	void OnApplicationFocus(bool hasFocus)
	{
		if (!hasFocus && uiPanels[3].activeSelf)
		{
			RunFalse();
			Stop();
			OnPause();
		}
	}

	void Start()
	{
		totalCurrencyOnMenu.text = "" + PlayerPrefs.GetInt("totalcurrency");
		totalCurrencyOnGunSelection.text = "" + PlayerPrefs.GetInt("totalcurrency");
		adCounter = 0;
		Debug.Log("Time " + DateTime.Now);
		RunFalse();
		// Invoke runs on scaled time, so in levels, where timeScale is set to 0 below, the hint
		// stays until play begins.
		Invoke("DisableHint", 10f);
		PlayerPrefs.SetInt("gamestart", 1);
		PlayerPrefs.SetInt("fisrtplay", 1);

		// Build index 0 is the menu. Level scenes fetch the player's components, size the zoom
		// slider to the current gun's zoom steps, and freeze time on panel 12 until OnBegin.
		if (SceneManager.GetActiveScene().buildIndex != 0)
		{
			FPSmotor = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSController>();
			gunHanddle = GameObject.FindGameObjectWithTag("Player").GetComponent<GunHanddle>();
			// A gun with 4 zoom FOVs gives a slider range of 0 to 3, which is read back as
			// IndexZoom.
			zoomSlider.maxValue = gunHanddle.Guns[PlayerPrefs.GetInt("gunIndex")].ZoomFOVLists.Length - 1;
			SetUiPanels(12);
			Time.timeScale = 0;
		}
		else
		{
			SetUiPanels(0);
		}

		monstersKilled = 0;
		aboutUsVersionText.text = "Version " + Application.version;
		// The last level, whose build index equals the number of level buttons, has no next level.
		if (SceneManager.GetActiveScene().buildIndex == levelButtons.Length)
		{
			NextButton.interactable = false;
		}
		// FindGameObjectWithTag only finds active objects, so the action camera must start active
		// to be found here before it is hidden.
		actionCam = GameObject.FindGameObjectWithTag("actioncam");
		actionCam.SetActive(false);
		zoomSlider.gameObject.SetActive(false);

		zoomSlider.onValueChanged.AddListener((a) =>
		{
			ZoomValueChangeCheck();
		});
		Invoke("ShowBullets", 0.5f);
	}

	public void SwitchGun(Int32 Value)
	{
		// The price and ownership checks below read gunHanddle.GunIndex after the switch, not the
		// requested index.
		Int32 GunIndex = gunHanddle.GunIndex + Value;
		gunHanddle.SwitchGun(GunIndex);
		// A free or bought gun becomes the saved gun that a level equips; a locked one offers the
		// buy button.
		int price = GunSelection.instance.gunPrices[gunHanddle.GunIndex];
		gunPriceOnSelection.text = "" + price;
		bool owned = price == 0 || PlayerPrefs.GetInt("locklevelgun" + gunHanddle.GunIndex) == 1;
		if (owned)
		{
			PlayerPrefs.SetInt("gunIndex", gunHanddle.GunIndex);
		}
		buyButton.gameObject.SetActive(!owned);
	}

	public void BuyGun()
	{
		// Nothing happens when saved currency falls short. A purchase deducts the price, marks the
		// gun owned under "locklevelgun" plus its index, and equips it.
		if (PlayerPrefs.GetInt("totalcurrency") >= GunSelection.instance.gunPrices[gunHanddle.GunIndex])
		{
			PlayerPrefs.SetInt("totalcurrency", (PlayerPrefs.GetInt("totalcurrency") - GunSelection.instance.gunPrices[gunHanddle.GunIndex]));
			totalCurrencyOnGunSelection.text = "" + PlayerPrefs.GetInt("totalcurrency");
			PlayerPrefs.SetInt("locklevelgun" + gunHanddle.GunIndex, 1);
			PlayerPrefs.SetInt("gunIndex", gunHanddle.GunIndex);
			buyButton.gameObject.SetActive(false);
		}
	}
	public void CamAnimatorOff()
	{
		PlayerPrefs.SetInt("gamestart", 1);
	}
	public void ZoomValueChangeCheck()
	{
		gunHanddle.CurrentGun.IndexZoom = (int)zoomSlider.value;
	}



	void Update()
	{

		// fillAmount follows the async load's progress until it reaches 1.
		if (loadingBar.fillAmount < 1 && isLoading)
		{
			loadingBar.fillAmount = loadingProgress.progress;
		}

		// The back key returns from panel 1 to the menu, pauses during play, resumes from pause,
		// and quits from the menu.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (currentPanel == 1)
			{
				SetUiPanels(0);
			}
			else if (currentPanel == 3)
			{
				OnPause();
			}
			else if (currentPanel == 4)
			{
				OnResume();
			}
			else if (currentPanel == 0)
			{
				Application.Quit();
			}
		}
	}

	public void Walk()
	{
		FPSmotor.Move(new Vector3(0, 0, 1));
	}
	/// <summary>
	/// Each press raises runFlag for 0.2 seconds, boosts the motor and starts the running audio
	/// with moveForward set to 1.
	/// </summary>
	public void Run()
	{
		runFlag = true;
		Invoke("RunFalse", 0.2f);
		moveForward = 1;
		FPSmotor.Boost(2.7f);
		SoundManager.instance.PlayerRunning(moveForward);
		EventSystem.current.SetSelectedGameObject(null);
	}

	public void RunFalse()
	{
		runFlag = false;
	}

	public void OnBegin()
	{
		SetUiPanels(3);
		Time.timeScale = 1;
		StartCoroutine("ActivateAnimal");
	}

	/// <summary>
	/// Sends the same boost but with moveForward 0, so the running audio receives the stopped
	/// value.
	/// </summary>
	public void Stop()
	{
		moveForward = 0;
		FPSmotor.Boost(2.7f);
		SoundManager.instance.PlayerRunning(moveForward);
	}
	public void Shoot()
	{
		gunHanddle.Shoot();
		ShowBullets();
		// An empty clip after this shot fails the level, which shows the game-over panel one
		// second later.
		if (gunHanddle.CurrentGun.Clip < 1)
		{
			OnLevelFailedDM();
		}
	}

	public void ShowBullets()
	{
		// Clip sizes of 100 or more display as "Infinite".
		if (gunHanddle.CurrentGun.ClipSize < 100)
			instance.bulletsLeft.text = "" + gunHanddle.CurrentGun.Clip;
		else
		{
			instance.bulletsLeft.text = "Infinite";
		}
	}

	public void LoadTerrain(string name)
	{
		StartCoroutine("LevelLoad", name);
	}
	public void LoadLevel(Int32 levelNo)
	{
		StartCoroutine("LevelLoad", "Level" + levelNo);
	}

	public void Zoom()
	{
		gunHanddle.Zoom();
		if (gunHanddle.CurrentGun.Zooming)
			zoomSlider.gameObject.SetActive(true);
		else
			zoomSlider.gameObject.SetActive(false);
	}
	public void ZoomIn()
	{
		gunHanddle.ZoomAdjust(1);
	}
	public void ZoomOut()
	{
		gunHanddle.ZoomAdjust(-1);
	}

	/// <summary>
	/// Activates only the panel at value; an index outside uiPanels hides all of them while still
	/// recording currentPanel.
	/// </summary>
	public void SetUiPanels(Int32 value)
	{
		currentPanel = value;
		for (Int32 i = 0; i < uiPanels.Length; i++)
		{

			if (i == value)
			{
				uiPanels[i].SetActive(true);
			}
			else
			{
				uiPanels[i].SetActive(false);
			}
		}
	}

	public void OnPlay()
	{
		SetUiPanels(1);
		SoundManager.instance.ButtonAudioSource.Play();
		AdsManager.instance.showInterstitial();
	}

	public void OnEquip()
	{
		SetUiPanels(2);
		SoundManager.instance.ButtonAudioSource.Play();
		AdsManager.instance.showInterstitial();
	}

	/// <summary>
	/// Waits 0.1 s before the ad, after which ShowInterstitialAd freezes time.
	/// </summary>
	public void OnGameOver()
	{
		SetUiPanels(5);
		actionCam.SetActive(false);
		Invoke("ShowInterstitialAd", 0.1f);
	}

	public void OnLevelComplete()
	{
		Debug.Log("Level complete GUI");
		SetUiPanels(6);
		actionCam.SetActive(false);
		Invoke("ShowInterstitialAd", 0.1f);
		// The reward scales with build index, so finishing index 3 adds 2100 currency.
		PlayerPrefs.SetInt("totalcurrency", PlayerPrefs.GetInt("totalcurrency") + SceneManager.GetActiveScene().buildIndex * 700);
		LevelManager.instance.LevelUnlocking();
	}

	/// <summary>
	/// This 3-second delay runs on scaled time, so it does not advance while the game is paused.
	/// </summary>
	public void OnLevelCompleteDM()
	{
		Invoke("OnLevelComplete", 3);
	}

	public void OnLevelFailedDM()
	{
		Invoke("OnGameOver", 1);

		UnityAds.instance.ShowUnityAd();
	}

	public void OnAboutUsBack()
	{
		SetUiPanels(0);
	}

	public void OnAboutUs()
	{
		SetUiPanels(8);
		AdsManager.instance.ShowBanner();
		AdsManager.instance.showInterstitial();
	}

	public void OnQuit()
	{
		Application.Quit();
	}

	public void SkipVideo()
	{
		Camera.main.GetComponent<Animator>().enabled = false;
		Camera.main.fieldOfView = 60f;
		SetUiPanels(0);
	}
	public void OnStartLevel()
	{
		SoundManager.instance.ButtonAudioSource.Play();
	}
	public void OnPause()
	{
		RunFalse();
		Stop();
		SoundManager.instance.ButtonAudioSource.Play();
		SetUiPanels(4);
		actionCam.SetActive(false);
		// Every second pause shows an interstitial.
		adCounter++;
		missionDescriptionOnPause.text = "" + LevelManager.instance.levelDescription;
		if (adCounter == 2)
		{
			AdsManager.instance.showInterstitial();
			adCounter = 0;
		}

		Time.timeScale = 0;
	}

	public void OnResume()
	{
		SoundManager.instance.ButtonAudioSource.Play();
		Time.timeScale = 1;
		SetUiPanels(3);
		actionCam.SetActive(true);
	}

	public void OnRestart()
	{
		Time.timeScale = 1;
		SoundManager.instance.ButtonAudioSource.Play();
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void OnMainMenu()
	{
		SoundManager.instance.ButtonAudioSource.Play();
		Time.timeScale = 1;
		SceneManager.LoadScene("MainMenu");
		AdsManager.instance.showInterstitial();
	}

	public void OnNext()
	{
		Time.timeScale = 1;
		SoundManager.instance.ButtonAudioSource.Play();
		LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
	}

	public void ShowInterstitialAd()
	{
		AdsManager.instance.showInterstitial();
		Time.timeScale = 0;
	}

	/// <summary>
	/// Deactivating first lets a repeat headshot enable the object again even while it is still
	/// showing.
	/// </summary>
	public void ShowHeadShot()
	{
		headShot.SetActive(false);
		headShot.SetActive(true);
	}

	/// <summary>
	/// Saves the run's kill count only when it beats the stored high score.
	/// </summary>
	public void SaveScore()
	{
		if (monstersKilled > PlayerPrefs.GetInt("highscore"))
		{
			PlayerPrefs.SetInt("highscore", monstersKilled);
			highScore.text = "" + PlayerPrefs.GetInt("highscore");
		}
	}

	public void DisableHint()
	{
		hintImage.SetActive(false);
	}

	public void ShowSpecsPanel(Int32 value)
	{
		for (Int32 i = 0; i < specsPanels.Length; i++)
		{
			if (i == value)
			{
				specsPanels[i].SetActive(true);
			}
			else
			{
				specsPanels[i].SetActive(false);
			}
		}
	}
    /// <summary>
    /// Panel 11 is the loading screen, and isLoading lets Update drive the bar from
    /// loadingProgress.
    /// </summary>
    private IEnumerator LevelLoad(string levelName)
    {
        isLoading = true;
        loadingProgress = Application.LoadLevelAsync(levelName);
        SetUiPanels(11);
		Debug.Log("in LOAD LEVEL");
		AdsManager.instance.showInterstitial();
        yield return loadingProgress;
    }
    /// <summary>
    /// Animals and the action camera appear half a second after play begins, once time is already
    /// running.
    /// </summary>
    IEnumerator ActivateAnimal()
	{
		yield return new WaitForSeconds(0.5f);
		LevelManager.instance.animalParentObj.SetActive(true);
		actionCam.SetActive(true);
	}
}
