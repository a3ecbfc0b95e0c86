/*
 * Runs the main menu: it shows cash and score from Constants, moves the camera toward a chosen
 * target transform and opens the store and free-cash popups. Its static SelectedMissionMode,
 * SelectedLevel and LevelStar are shared with LevelSelection, which builds its PlayerPrefs keys
 * from them. Choosing a mission mode stores it and makes LevelSelection redraw the level grid. It
 * also retargets the camera to the second target, restarting the blend from zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class UIController : MonoBehaviour {

    /// <summary>
    /// Mode 1, 2 or 3, which LevelSelection reads for its PlayerPrefs keys and task tables.
    /// </summary>
    public static int SelectedMissionMode = 1;



    public Text totalCash;//It is in the Play Menu
    public Text totalScore;
    public static int SelectedLevel = 1;
    public static int LevelStar = 1;
    public Transform[] Targetposition;
    public Transform CamPosition;
    public int temppos;
    /// <summary>
    /// tr is the camera blend factor, reset to 0 whenever a new target is picked.
    /// </summary>
    public float speed = 2f, tr;
    public TweenPosition [] missionModeAnim;
    private LevelSelection levelSelection;   
    private SoundController soundController;
    public GameObject storeUI;
    public GameObject freeCash;
    public GameObject moreGames; 
    public Text unlockAll_txt;
    /// <summary>
    /// Holds the single popup instance so that only one is open at a time.
    /// </summary>
    GameObject PopUpObj;

    void OnEnable()
    {
        // soundController is assigned in Start, which runs after the first OnEnable, so this block
        // only runs when the menu is enabled again later.
        if (soundController != null)
        {
            soundController.MenuMusicPlay();
            soundController.GetComponent<AudioSource>().loop = enabled;
            soundController.GetComponent<AudioSource>().loop = true;
        }
        print("total cash :" + Constants.GetTotalCash());
    }
    void Start()
    {
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.ShowBanner();
            IntegrationManager.Instance.UpdateAnalytics("Main Menu");
        }
        
        // Resets this counter each time the menu starts.
        PlayerPrefs.SetInt("VideoPlayCounter", 0);

        UpdateTotalCashUI();
        levelSelection = FindObjectOfType<LevelSelection>();
        soundController = FindObjectOfType<SoundController>();
        if (soundController != null)
        {
            soundController.MenuMusicPlay();
        }
        TotalScoreUIUpdate();
        PlayerPrefs.SetInt("isPlayerDieOnce", 0); //To stop the ad to appear
        if (soundController != null)
        {
            soundController.MenuMusicPlay();
            soundController.GetComponent<AudioSource>().loop = enabled;
            soundController.GetComponent<AudioSource>().loop = true;
        }
        SetServerValues();
    }

    void Update()
    {
        // With speed 2, tr reaches 1 after two seconds, and from then on Lerp lands on the target;
        // because each frame starts from the current pose, the camera eases toward the target
        // before that.
        tr += Time.deltaTime / speed;
        CamPosition.position = Vector3.Lerp(CamPosition.position, Targetposition[temppos].position, tr);
        CamPosition.rotation = Quaternion.Lerp(CamPosition.rotation, Targetposition[temppos].rotation, tr);

    }

    public void UnlockAll(string val)
    {
        IntegrationManager.Instance.Purchase_NonConsumable(val);
    }

    void SetServerValues()
    {
    }

    private void OnApplicationQuit()
    {
        // ToBinary packs the ticks and DateTime kind into one long, stored as text so
        // DateTime.FromBinary can restore it.
        PlayerPrefs.SetString("NowDate", System.DateTime.Now.ToBinary().ToString());
    }

    #region Total Score UI
    public void TotalScoreUIUpdate()
    {
        totalScore.text = Constants.GetTotalScore().ToString();
    }
    #endregion

    /*EasyMode,MediumMode,DifficultMode*/

    public void PressedMissionMode(int val)
    {
        SelectedMissionMode = val;
        levelSelection.CheckToUpdateLevelsUnlock();
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        temppos = 1;
        tr = 0;

        // Mode 3 hides every object in LevelSelection's Mylevelarray; other modes leave them as
        // they are.
        if (val ==3)
        {
            for (int i = 0; i < levelSelection.Mylevelarray.Length; i++)
            {
                levelSelection.Mylevelarray[i].SetActive(false);
            }
        }
        print("SelectedMissionMode " + SelectedMissionMode);

        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.HideBanner();
        }
    }

    public void ExitBtnClicked()
    {
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.ExitGamePanel();
        }
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }

    public void SettingBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }

    public void DailyBonusBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }

    public void MoreGameBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        moreGames.SetActive(true);
    }
   

    public void FreeCashBtnClicked()
    {
        soundController.ButtonSoundPlay();
            // Once the popup is destroyed, Unity's null check treats PopUpObj as null and another
            // can open; if it is only deactivated, it stays set and this button does nothing.
            if (PopUpObj == null)
            {
                PopUpShow(freeCash);
            }
    }

    public void StoreBtnClicked()
    {
        //special ads called here
        if(IntegrationManager.Instance !=null)
        {
            IntegrationManager.Instance.SpecialAdsCalling();
        }

        soundController.ButtonSoundPlay();
            if (PopUpObj == null)
            {

                PopUpShow(storeUI);
            }
        
    }

    void PopUpShow(GameObject popUp)
    {
        // Parenting with worldPositionStays false keeps the prefab's local layout under this
        // object.
        PopUpObj = Instantiate(popUp);
        PopUpObj.transform.SetParent(transform, false);
    }
   
    /*To Activate the Tween Position & Tween Scale Animation*/
    public void PlayTweenAnim(int animMode)
    {
        for (int i = 0; i < missionModeAnim.Length; i++)
        {
            // Mode 1 plays the tweens backward; every other value plays them forward.
            if (animMode == 1)
            {
                missionModeAnim[i].PlayReverse();
            }
            else
            {
                missionModeAnim[i].PlayForward();
            }
        }
    }

  
    #region Checking Cash Save & UI Update
    public void UpdateTotalCashUI()
    {
        totalCash.text = Constants.GetTotalCash().ToString();
    }

   

    public void RateUsBtn()
    {
        // Opens the store listing address built from the app's bundle identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
    }

    #endregion
}
