/*
 * Shows the gun-selection camera instead of the main camera while GuiManager's panel 1 is open,
 * and holds gun prices indexed by gun number.
 */
using UnityEngine;

public class GunSelection : MonoBehaviour
{
	public static GunSelection instance
	{
		get;
		set;
	}
	public GameObject GunSelectionCam;
	public GameObject MainCam;
	public int[] gunPrices;
	void Awake()
	{
		instance = this;
	}

	void Start()
	{

	}

	void Update()
	{
		if (GuiManager.instance.currentPanel == 1)
		{
			GunSelectionCam.SetActive(true);
			MainCam.SetActive(false);
		}
		else
		{
			GunSelectionCam.SetActive(false);
			MainCam.SetActive(true);
		}
	}
}
