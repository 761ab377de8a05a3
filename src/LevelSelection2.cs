using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection2 : MonoBehaviour {

	public GameObject[] Level;

	public GameObject Loading;
	int sound;

	public GameObject audiosource;

    // Use this for initialization
    void Start () 
	{
        Time.timeScale = 1;
		sound = PlayerPrefs.GetInt("Sound");
		if (sound == 0) { audiosource.GetComponent<AudioSource>().enabled = false; }
		if (sound == 1) { audiosource.GetComponent<AudioSource>().enabled = true; }

		// A missing key reads as 0 and is treated as 1, so level 1 is always open. The value is
		// capped at 5, the hospital levels, so Level needs 5 entries once all are unlocked.
		int value = PlayerPrefs.GetInt("UnlockLevels2");

        if (value == 0)
        {
            value = 1;
            PlayerPrefs.SetInt("UnlockLevels2", 1);
        }
        
			if (value >= 5)
			{
				value = 5;
				PlayerPrefs.SetInt("UnlockLevels2", 5);
			}

			for (int i = 0; i < value; i++)
			{
				// Hiding child 0 marks a level open; OnLevelSelect checks the same child.
				Level[i].transform.GetChild(0).gameObject.SetActive(false);
			}
    }

	public void onBack()
	{
		Loading.SetActive(true);
		SceneManager.LoadScene("MainMenu");
		AdsScript.RemoveTopRightBanner();
		AdsScript.unitywithstartapp();
	}
		/// <summary>
		/// no is 1-based: button 1 reads Level[0]. The house's LevelNo is set to 0 so that only
		/// this level opens.
		/// </summary>
		public void OnLevelSelect(int no)
	{

		if (Level[no-1].transform.GetChild(0).gameObject.activeInHierarchy == false)
		{
			Loading.SetActive(true);
			PlayerPrefs.SetInt("LevelNo2", no);
			PlayerPrefs.SetInt("LevelNo", 0);
			AdsScript.RemoveTopRightBanner();
			AdsScript.ShowBackint();
			Invoke("Delay", 3);
		}
	}

	void Delay()
	{
		SceneManager.LoadScene("GamePlayHospital");
	}
}
