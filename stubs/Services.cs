// Stand-ins for the ad services (AdsManager, UnityAds) and the minimap's marker (MapMarker). Ads
// are not rebuilt here: each request is only logged.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager instance
	{
		get;
		set;
	}

	void Awake()
	{
		instance = this;
	}

	public void showInterstitial()
	{
		Debug.Log("Ad: interstitial");
	}

	public void ShowBanner()
	{
		Debug.Log("Ad: banner");
	}
}

public class UnityAds : MonoBehaviour
{
	public static UnityAds instance
	{
		get;
		set;
	}

	void Awake()
	{
		instance = this;
	}

	public void ShowUnityAd()
	{
		Debug.Log("Ad: video");
	}
}

public class MapMarker : MonoBehaviour
{
	public bool isActive = true;
}
