/*
 * Runs a gameplay scene. Awake applies the saved sound and quality settings, registers this object
 * as the shared manager, reads the stored level numbers and switches on the matching level,
 * objective panel and key counter, with time frozen. Button handlers pause, resume, restart,
 * advance or leave the scene, and they set Time.timeScale to match. Completion and failure
 * handlers show dialogs, record unlock progress in PlayerPrefs and call AdsScript. There are two
 * parallel tracks: "LevelNo"/"UnlockLevels" with scene "GamePlay", and "LevelNo2"/"UnlockLevels2"
 * with scene "GamePlayHospital". Time stays frozen from levelsActive until _ObjectiveOK, and
 * controls appear 5 seconds later through ControlActive.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for instance. Awake also assigns it, and a later GameManager whose Awake finds
    /// it already set destroys its own GameObject.
    /// </summary>
    public static GameManager _Obj = null;
	public GameObject HintImg;
	public GameObject lobbyenemy;
	public GameObject L1_Enemy;
	public GameObject L3_Enemy;
	public GameObject L4_Enemy;

	public GameObject lobbyenemyStrtpoint;
    public GameObject L1_EnemyStrtpoint;
	public GameObject L3_EnemyStrtpoint;
	public GameObject L4_EnemyStrtpoint;

	public GameObject bloodimg;
    public GameObject Revive_Dialouge;
    public GameObject NoVideoAvailableDialogue;
	public GameObject Pause_Dialouge_Box;
	public GameObject Level_Complete_Dialogbox;
	public GameObject Level_Fail;
	public GameObject[] Level_start_point;
	/// <summary>
	/// Level numbers read from PlayerPrefs in Awake: levelNo for the GamePlay track and levelNo2
	/// for the GamePlayHospital track. A value of 0, which is also the PlayerPrefs default, selects
	/// no level.
	/// </summary>
	int levelNo;
	int levelNo2;
	/// <summary>
	/// Resolves the shared manager lazily: first the cached field, then a search of the loaded
	/// scene, and as a last resort a new GameObject with a GameManager added.
	/// </summary>
	public static GameManager instance
	{
		get
		{
			if (_Obj == null)
			{
				_Obj = FindObjectOfType(typeof(GameManager)) as GameManager;
				if (_Obj == null)
				{
					GameObject temp = new GameObject("GameManager");
					_Obj = temp.AddComponent<GameManager>();
				}
			}
			return _Obj;
		}
	}

	public GameObject[] Levels;

	
	public int temp;
	public GameObject Objective;
	public int quality;
	public GameObject Player;
	public GameObject Plusmark;
    public GameObject[] CutSceneCam;
    public GameObject controlls;

	public GameObject keycount;
	int sound;
	public GameObject[] audiosource;
	void Awake()
	{
		// Reset here because Time.timeScale is global and survives scene loads, so the previous
		// scene may have left it at 0.
		Time.timeScale = 1;
		
		// A missing "Sound" key reads as 0, so both sources stay disabled until a menu stores 1.
		// Any value other than 0 or 1 leaves the components as they are.
		sound = PlayerPrefs.GetInt("Sound");
		if (sound == 0) { audiosource[0].GetComponent < AudioSource>().enabled = false; audiosource[1].GetComponent<AudioSource>().enabled = false;}
		if (sound == 1) { audiosource[0].GetComponent < AudioSource>().enabled = true; audiosource[1].GetComponent<AudioSource>().enabled = true;}
		quality = (PlayerPrefs.GetInt("qualitylvl"));
		if (_Obj == null)
		{
			_Obj = gameObject.GetComponent<GameManager>();
		}
		else
		if (this != _Obj)
		{
			Destroy(gameObject);
		}
		QualitySettings.SetQualityLevel(quality);

		 levelNo = PlayerPrefs.GetInt("LevelNo");

		levelNo2 = PlayerPrefs.GetInt("LevelNo2");
        Debug.Log(levelNo);



        // levelsActive runs before levelsActive2. LevelSelection stores LevelNo2 as 0 whenever it
        // starts a level, which leaves levelsActive2 with nothing to activate on that path.
        levelsActive();

		levelsActive2();
	}
    private void Start() {
        AdsScript.ShowTopRightBanner();
    }
    /// <summary>
    /// Hides cutscene camera 0, gives control back and places the player on start point 0. The L2
    /// to L4 variants do the same but hide child 0 of their level object instead of a CutSceneCam
    /// entry.
    /// </summary>
    void L1_cutsceneEnd()
	{

        CutSceneCam[0].SetActive(false);
        controlls.SetActive(true);
        Player.SetActive(true);
		Plusmark.SetActive(true);
		Player.transform.position = Level_start_point[0].transform.position;
		Player.transform.rotation = Level_start_point[0].transform.rotation;
	}

	void L2_cutsceneEnd()
	{


        Levels[1].transform.GetChild(0).gameObject.SetActive(false);
		controlls.SetActive(true);
		Player.SetActive(true);
		Plusmark.SetActive(true);
		Player.transform.position = Level_start_point[1].transform.position;
		Player.transform.rotation = Level_start_point[1].transform.rotation;
	}
	void L3_cutsceneEnd()
	{
        Levels[2].transform.GetChild(0).gameObject.SetActive(false);
		controlls.SetActive(true);
		Player.SetActive(true);
		Plusmark.SetActive(true);
		Player.transform.position = Level_start_point[2].transform.position;
		Player.transform.rotation = Level_start_point[2].transform.rotation;
	}
	void L4_cutsceneEnd()
	{
        Levels[3].transform.GetChild(0).gameObject.SetActive(false);
		controlls.SetActive(true);

		Player.SetActive(true);
		Plusmark.SetActive(true);

		Player.transform.position = Level_start_point[3].transform.position;
		Player.transform.rotation = Level_start_point[3].transform.rotation;

	}
	/// <summary>
	/// Maps levelNo n (1 to 10) to Levels[n-1], Objective child n-1 and keycount child n. For
	/// example, 3 shows Objective child 2, keycount child 3 and Levels[2]. Time stays frozen until
	/// _ObjectiveOK, and any other number activates nothing.
	/// </summary>
	public void levelsActive()
	{

		if (levelNo == 1)
		{
			Objective.SetActive(true);
            Objective.transform.GetChild(0).gameObject.SetActive(true);
			keycount.transform.GetChild(1).gameObject.SetActive(true);
			Time.timeScale = 0;
			Levels[0].SetActive(true);
			Player.SetActive(true);

		}
		if (levelNo == 2)
		{
			Objective.SetActive(true);
			Objective.transform.GetChild(1).gameObject.SetActive(true);
			keycount.transform.GetChild(2).gameObject.SetActive(true);
			Time.timeScale = 0;
			Levels[1].SetActive(true);
			Player.SetActive(true);

		}
		if (levelNo == 3)
		{
            
            Objective.SetActive(true);
			Objective.transform.GetChild(2).gameObject.SetActive(true);
			keycount.transform.GetChild(3).gameObject.SetActive(true);
			Time.timeScale = 0;
			Levels[2].SetActive(true);
			Player.SetActive(true);


		}
		if (levelNo == 4)
		{
			Objective.SetActive(true);
			Objective.transform.GetChild(3).gameObject.SetActive(true);
			keycount.transform.GetChild(4).gameObject.SetActive(true);
			Time.timeScale = 0;
			Levels[3].SetActive(true);
			Player.SetActive(true);


		}
		if (levelNo == 5)
		{
            
            Objective.SetActive(true);
			Objective.transform.GetChild(4).gameObject.SetActive(true);
			keycount.transform.GetChild(5).gameObject.SetActive(true);
			Time.timeScale = 0;
			Levels[4].SetActive(true);
			Player.SetActive(true);


		}
		if (levelNo == 6)
		{
            
            Objective.SetActive(true);
			Objective.transform.GetChild(5).gameObject.SetActive(true);
			keycount.transform.GetChild(6).gameObject.SetActive(true);
			Time.timeScale = 0;
			Levels[5].SetActive(true);
			Player.SetActive(true);


		}
		if (levelNo == 7)
		{
          
            Objective.SetActive(true);
			Objective.transform.GetChild(6).gameObject.SetActive(true);
			keycount.transform.GetChild(7).gameObject.SetActive(true);
			Time.timeScale = 0;
			Levels[6].SetActive(true);
			Player.SetActive(true);


		}
		if (levelNo == 8)
		{
            
            Objective.SetActive(true);
			Objective.transform.GetChild(7).gameObject.SetActive(true);
			keycount.transform.GetChild(8).gameObject.SetActive(true);
			Time.timeScale = 0;
			Levels[7].SetActive(true);
			Player.SetActive(true);


		}



		if (levelNo == 9)
		{
            
            Objective.SetActive(true);
			Objective.transform.GetChild(8).gameObject.SetActive(true);
			keycount.transform.GetChild(9).gameObject.SetActive(true);
			Time.timeScale = 0;
            Levels[8].SetActive(true);
			Player.SetActive(true);


		}

		if (levelNo == 10)
		{
			Objective.SetActive(true);
			Objective.transform.GetChild(9).gameObject.SetActive(true);
			keycount.transform.GetChild(10).gameObject.SetActive(true);
			Time.timeScale = 0;
			Levels[9].SetActive(true);
			Player.SetActive(true);


		}


	}


	/// <summary>
	/// Hospital track: a levelNo2 of 1 to 5 enables Levels[n-1] and the Objective root without
	/// picking a child. Only 5 also shows a keycount child (child 5). Both tracks index into the
	/// same Levels array.
	/// </summary>
	public void levelsActive2()
	{
		if (levelNo2 == 1)
		{
			Objective.SetActive(true);
			Time.timeScale = 0;
			Levels[0].SetActive(true);
			Player.SetActive(true);

		}
		if (levelNo2 == 2)
		{
			Objective.SetActive(true);
			Time.timeScale = 0;
			Levels[1].SetActive(true);
			Player.SetActive(true);

		}
		if (levelNo2 == 3)
		{
			Objective.SetActive(true);
			Time.timeScale = 0;
			Levels[2].SetActive(true);
			Player.SetActive(true);


		}
		if (levelNo2 == 4)
		{
			Objective.SetActive(true);
			Time.timeScale = 0;
			Levels[3].SetActive(true);
			Player.SetActive(true);


		}
		if (levelNo2 == 5)
		{
			Objective.SetActive(true);
			keycount.transform.GetChild(5).gameObject.SetActive(true);

			Time.timeScale = 0;
			Levels[4].SetActive(true);
			Player.SetActive(true);


		}
	}


	/// <summary>
	/// Nothing happens when no pause box is assigned. The freeze goes through a zero-delay Invoke,
	/// so time stops on a later frame rather than inside this button call.
	/// </summary>
	public void Pause()
	{
		if (Pause_Dialouge_Box != null)
		{
			Pause_Dialouge_Box.SetActive(true);
            AdsScript.RemoveTopRightBanner();
            AdsScript.ShowAdOnLevelCompleteOrPause();

            Invoke("PauseDelay", 0);
		}
	}

	void PauseDelay()
	{
		Time.timeScale = 0;
	}

	/// <summary>
	/// Reloads the GamePlay scene with time unfrozen. Restart2 does the same for GamePlayHospital.
	/// </summary>
	public void Restart()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("GamePlay");
	}
	public void Restart2()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("GamePlayHospital");
	}
	public void Resume()
	{
		// Cancels a PauseDelay that is still pending, so it cannot set timeScale back to 0 right
		// after resuming.
		CancelInvoke("PauseDelay");
		Time.timeScale = 1;
		Pause_Dialouge_Box.SetActive(false);
        AdsScript.ShowTopRightBanner();
    }
	public void MainMenu()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("MainMenu");
	}

	/// <summary>
	/// Saves the incremented number before loading, so the reloaded scene's Awake picks up the next
	/// level. A stored 9 saves 10 and reloads GamePlay; a stored 10 saves 11 and opens
	/// LevelSelection.
	/// </summary>
	public void Next()
	{

      
         int storedLevelNo = PlayerPrefs.GetInt("LevelNo");

        PlayerPrefs.SetInt("LevelNo", storedLevelNo + 1);
       
       
            if (storedLevelNo <  10)
            {
                SceneManager.LoadScene("GamePlay");
            }
            else
            {
                SceneManager.LoadScene("LevelSelection");
            }
       
         
	}
	/// <summary>
	/// Same scheme with a limit of 5: a stored 4 saves 5 and reloads GamePlayHospital, while a
	/// stored 5 saves 6 and opens "LevelSelection 1".
	/// </summary>
	public void Next2()
	{
		int storedLevelNo2 = PlayerPrefs.GetInt("LevelNo2");

		PlayerPrefs.SetInt("LevelNo2", storedLevelNo2 + 1);


		if (storedLevelNo2 < 5)
		{
			SceneManager.LoadScene("GamePlayHospital");
		}
		else
		{
            SceneManager.LoadScene("LevelSelection 1");


        }


    }

    /// <summary>
    /// UnlockLevels only grows here. Finishing level 3 with 2 stored writes 4, but with 6 stored it
    /// stays 6. LevelSelection later caps this value at 10.
    /// </summary>
    public void onComplete()
    {
        

        int unlocked = PlayerPrefs.GetInt("UnlockLevels");
        if (unlocked < levelNo + 1)
        {
            PlayerPrefs.SetInt("UnlockLevels",levelNo + 1);
        }

		Time.timeScale = 0;
		Level_Complete_Dialogbox.SetActive(true);
		AdsScript.RemoveTopRightBanner();
		AdsScript.ShowAdOnLevelCompleteOrPause();

    }

	/// <summary>
	/// Hospital counterpart of onComplete, writing UnlockLevels2 from levelNo2 under the same
	/// grow-only rule.
	/// </summary>
	public void onComplete2()
	{


		int unlocked = PlayerPrefs.GetInt("UnlockLevels2");
		if (unlocked < levelNo2 + 1)
		{
			PlayerPrefs.SetInt("UnlockLevels2", levelNo2 + 1);
		}

		Time.timeScale = 0;
		Level_Complete_Dialogbox.SetActive(true);
		AdsScript.RemoveTopRightBanner();
		AdsScript.ShowAdOnLevelCompleteOrPause();

	}

	/// <summary>
	/// Shows the completion dialog and freezes time, but unlike onComplete it changes no unlock
	/// progress and makes no ad calls.
	/// </summary>
	public void levelcomoletedilaouge()
	{

		if (Level_Complete_Dialogbox != null)
		{
			Level_Complete_Dialogbox.SetActive(true);
            Time.timeScale = 0;
            
		}
	}
	/// <summary>
	/// When no fail dialog is assigned, this does nothing at all, not even freezing time.
	/// </summary>
	public void LevelFail()
	{

		if (Level_Fail != null)
		{
			AdsScript.RemoveTopRightBanner();
			AdsScript.ShowAdOnLevelCompleteOrPause();
			Level_Fail.SetActive(true);
           
			Time.timeScale = 0;
		}
	}
	

	/// <summary>
	/// Acknowledges the objective: time resumes at once, and because Invoke counts scaled time,
	/// ControlActive runs after 5 seconds of running game time.
	/// </summary>
	public void _ObjectiveOK()
	{
		Objective.SetActive(false);
		HintImg.SetActive(true);
		Invoke("ControlActive", 5);
		Time.timeScale = 1;
    }

	/// <summary>
	/// Ends the hint phase started by _ObjectiveOK, swapping the hint image for the controls and
	/// the marker.
	/// </summary>
	void ControlActive()
	{
		HintImg.SetActive(false);
		controlls.SetActive(true);
		Plusmark.SetActive(true);
		Time.timeScale = 1;

	}

}
