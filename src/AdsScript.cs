using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Every ad request of the game goes through here to the ad service.
/// </summary>
public class AdsScript : MonoBehaviour {

	public static void ShowTopRightBanner()
	{
		Advertisement.Banner.Show("TopRightBanner");
	}

	public static void RemoveTopRightBanner()
	{
		Advertisement.Banner.Hide();
	}

	public static void ShowAdOnLevelCompleteOrPause()
	{
		Advertisement.Show("LevelCompleteOrPause");
	}

	public static void unitywithstartapp()
	{
		Advertisement.Show("unity");
		Advertisement.Show("startapp");
	}

	public static void ShowBackint()
	{
		Advertisement.Show("BackInterstitial");
	}

	public static void onlystartapp()
	{
		Advertisement.Show("startapp");
	}
}
