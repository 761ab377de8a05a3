/*
 * Level picker for the GamePlay track. It reads UnlockLevels, treats an unset value as 1, caps it
 * at 10 and hides child 0 of that many entries. A pick is accepted only while that child is
 * hidden. It then stores LevelNo, zeroes LevelNo2 and loads GamePlay after 3 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	public GameObject[] Level;

	int lastno;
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

		lastno = 0;
	    
		int value = PlayerPrefs.GetInt("UnlockLevels");

        if (value == 0)
        {
            value = 1;
            PlayerPrefs.SetInt("UnlockLevels", 1);
        }
        
			if (value >= 10)
			{
				value = 10;
				PlayerPrefs.SetInt("UnlockLevels", 10);
			}

			// For example, a value of 4 hides child 0 on Level[0] through Level[3].
			for (int i = 0; i < value; i++)
			{
				Level[i].transform.GetChild(0).gameObject.SetActive(false);
			}

		


        
    }
	
	// Update is called once per frame
	void Update () {
			
	}

	public void onBack()
	{
		Loading.SetActive(true);
		SceneManager.LoadScene("MainMenu");
		AdsScript.RemoveTopRightBanner();
		AdsScript.unitywithstartapp();
	}
		public void OnLevelSelect(int no)
	{

		// no is 1-based, so button 1 checks Level[0].
		if (Level[no-1].transform.GetChild(0).gameObject.activeInHierarchy == false)
		{
			if (lastno != 0)
			{
				lastno--;
			}
			lastno = no;
  
			Loading.SetActive(true);
			PlayerPrefs.SetInt("LevelNo", lastno);
			PlayerPrefs.SetInt("LevelNo2", 0);
			AdsScript.RemoveTopRightBanner();
			AdsScript.ShowBackint();
			// Works because Start set timeScale to 1, and Invoke counts scaled time.
			Invoke("Delay", 3);
		}
	}

	void Delay()
	{
		SceneManager.LoadScene("GamePlay");
	}
}
