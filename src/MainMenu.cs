/*
 * Main menu. Start restores the sound and quality settings from PlayerPrefs, updates the on/off
 * and quality indicator objects to match, and shows the privacy dialog until PrivacyCheck is 1.
 * Button handlers switch between the main and mode panels, open one of two level-selection scenes,
 * open external pages, or change and persist settings. Quality uses only the levels 0, 3 and 5,
 * each paired with an indicator object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {
    public GameObject SettingDialouge;
	public int quality;
	public GameObject highquality;
	public GameObject Mediumquality;
	public GameObject lowquality;
	public GameObject on;
	public GameObject off;
	public GameObject audiosource;
	public GameObject Mains;
	public GameObject modes;
	public GameObject PrivacyDialogue;
	int sound;
	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1;
		sound = PlayerPrefs.GetInt("Sound");
		// An unset "Sound" reads as 0, so a fresh install starts muted with the off indicator
		// showing.
		if (sound == 0) { audiosource.GetComponent<AudioSource>().enabled = false; on.SetActive(false); off.SetActive(true); }
		if (sound == 1) { audiosource.GetComponent<AudioSource>().enabled = true; off.SetActive(false); on.SetActive(true); }

		
		quality = (PlayerPrefs.GetInt("qualitylvl"));
		QualitySettings.SetQualityLevel(quality);
		setqualityvalues();
		int privacyCheck = PlayerPrefs.GetInt("PrivacyCheck");
		// Any value other than 0 or 1 leaves the dialog in its scene state.
		if (privacyCheck==0)
		{
			PrivacyDialogue.SetActive(true);
		}
		if (privacyCheck == 1)
		{
			PrivacyDialogue.SetActive(false);
		}

		AdsScript.ShowTopRightBanner();




	}



    //---------------------------agree------------------
	public void AgreeButton()
	{
		// Accepting the privacy dialog also stores Sound as 1 and enables audio, switching the
		// indicator to on.
		PlayerPrefs.SetInt("Sound", 1);
		audiosource.GetComponent<AudioSource>().enabled = true;
		off.SetActive(false);
		on.SetActive(true);
		PlayerPrefs.SetInt("PrivacyCheck", 1);
		PrivacyDialogue.SetActive(false);
	}

	public void Decline()
	{
		// Opens the policy page but stores nothing, so the dialog shows again on every Start until
		// AgreeButton runs.
		Application.OpenURL("https://studio.example/2019/03/privacy-policy.html");
	}
	public void setqualityvalues()
	{

		// Shows the indicator for the stored level. A value other than 0, 3 or 5 changes none of
		// them.
		if (quality == 5)
		{
			Mediumquality.SetActive(false);
			lowquality.SetActive(false);
			highquality.SetActive(true);
		}
		if (quality == 3)
		{
			highquality.SetActive(false);
			lowquality.SetActive(false);
			Mediumquality.SetActive(true);
		}
		if (quality == 0)
		{
			highquality.SetActive(false);
			Mediumquality.SetActive(false);
			lowquality.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void onPlay()
	{
		Mains.SetActive(false);
		modes.SetActive(true);
		
	}

	public void house()
	{
		// "LevelSelection" serves the LevelNo track; "LevelSelection 1" is the scene that Next2
		// returns to on the hospital track.
		SceneManager.LoadScene("LevelSelection");
	}
	public void hospital()
	{
		SceneManager.LoadScene("LevelSelection 1");
	}

	public void backmode()
	{
		Mains.SetActive(true);
		modes.SetActive(false);

		AdsScript.RemoveTopRightBanner();
		AdsScript.unitywithstartapp();

	}
	public void onRateus()
    {
		
		// The store link is built from Application.identifier, so it matches whatever package id
		// the build carries.
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}

	public void onMoreApp()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");
    }

	public void Exit()
    {
		Application.Quit();
		AdsScript.RemoveTopRightBanner();
        AdsScript.unitywithstartapp();



    }
    public void onOption() {
        SettingDialouge.SetActive(true);


    }

	public void OnHighQuality()
	{

		// Each quality button applies its level at once and saves it as qualitylvl, which this
		// Start and GameManager.Awake read back.
		QualitySettings.SetQualityLevel(5);
		PlayerPrefs.SetInt("qualitylvl", 5);

		Mediumquality.SetActive(false);
		lowquality.SetActive(false);

		highquality.SetActive(true);






	}

	public void OnMediumQuality()
	{

		QualitySettings.SetQualityLevel(3);

		PlayerPrefs.SetInt("qualitylvl", 3);

		highquality.SetActive(false);
		lowquality.SetActive(false);

		Mediumquality.SetActive(true);





	}
	public void OnLowQuality()
	{

		QualitySettings.SetQualityLevel(0);

		PlayerPrefs.SetInt("qualitylvl", 0);

		highquality.SetActive(false);
		Mediumquality.SetActive(false);

		lowquality.SetActive(true);




	}

	public void SoundOn()
	{
		PlayerPrefs.SetInt("Sound", 1);
		audiosource.GetComponent<AudioSource>().enabled = true;
		off.SetActive(false);
		on.SetActive(true);
	}

	public void Soundoff()
	{
		PlayerPrefs.SetInt("Sound", 0);
		audiosource.GetComponent<AudioSource>().enabled = false;
		on.SetActive(false);
		off.SetActive(true);
	}

    public void OptionDialougeHide() {
        SettingDialouge.SetActive(false);
        AdsScript.onlystartapp();
    }

}
