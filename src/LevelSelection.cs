/*
 * Drives the level-selection screen for the current mission mode. Unlock progress and star counts
 * live in PlayerPrefs under keys built from the static UIController.SelectedMissionMode and
 * SelectedLevel. OnEnable runs first and may raise the unlock count to 10, then Start seeds one
 * unlocked level and redraws the ten buttons and their stars. The static getters and setters let
 * gameplay record progress, which the next CheckToUpdateLevelsUnlock call shows. Clicking a level
 * stores it and shows the play button, and the back button hides the objective panels after a
 * short delay.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// Serializable so each level's star objects can be assigned in the Inspector; entry i holds
    /// level i+1, and totalStar needs as many objects as the most stars shown, up to 3.
    /// </summary>
    [System.Serializable]
    public class Stars
    {
        public string name;
        public GameObject[] totalStar;
    }

    public Stars[] levelwiseStars;
    public GameObject[] levelList;
    public Sprite[] LevelImgList;
    /// <summary>
    /// Cycles 0, 1, 2 while unlocked buttons are drawn, choosing which of the first three sprites
    /// each button gets.
    /// </summary>
    private int LocalCounter;
    public GameObject[] totalObjectivesList;
    public GameObject[] Mylevelarray;
    public GameObject LevelUIPanel;
    private UIController uiController;
    private SoundController soundController;
    public GameObject playBtn;
     
    /// <summary>
    /// Per-mode task counts, indexed by level number minus one, with one entry for each of the ten
    /// levels.
    /// </summary>
    int[] EasyModeNoOfTask = new int[] { 4, 4, 4, 4, 4, 4, 4, 4, 4, 4};
    int[] MediumModeNoOfTask = new int[] { 4, 4, 4, 4, 4, 4, 4, 4, 4, 4 };
    int[] HardModeNoOfTask = new int[] { 4, 4, 4, 4, 4, 4, 4, 4, 4, 4 };

    void OnEnable()
    {
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.UpdateAnalytics("Level Selection Screen");
        }
        // Runs before Start's Initialize, so with the unlock-all flag set the current mode opens
        // all ten levels instead of the default one.
        UnlockAll();
    }
    void Start()
    {
        Initialize();//to store the initial data level wise
        CheckToUpdateLevelsUnlock();
        uiController = FindObjectOfType<UIController>();
        soundController = FindObjectOfType<SoundController>();
    }

    private void UnlockAll()
    {
        if(PlayerPrefs.GetInt("Unlock_All", 0) == 1)
        {
            PlayerPrefs.SetInt("MissionMode_" + UIController.SelectedMissionMode, 10);
        }
       
    }
    #region Checking Total Unlcok Levels
    void Initialize()
    {
        string key = "MissionMode_" + UIController.SelectedMissionMode;
        // GetInt returns 0 for a missing key, which would lock every button, so a first visit to a
        // mode opens level 1.
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 1);
        }
    }
    public static int GetTotalUnlockLevels()
    {
        return PlayerPrefs.GetInt("MissionMode_" + UIController.SelectedMissionMode);
    }
    public static void SetTotalUnlockLevels()
    {

        // Only the highest unlocked level advances progress, and level 10 never does: with 3
        // levels open, finishing level 3 stores 4, finishing level 2 changes nothing, and the
        // count stays at most 10.
        if (UIController.SelectedLevel < 10)
        {
            if (UIController.SelectedLevel == GetTotalUnlockLevels())
            {
                int get_val = GetTotalUnlockLevels();
                get_val++;
                PlayerPrefs.SetInt("MissionMode_" + UIController.SelectedMissionMode, get_val);
            }
        }

    }
    #endregion
    #region Checking Stars In Each Levels


    public static int GetTotalStarsInEachLevel(int levelno)
    {
        return PlayerPrefs.GetInt("MissionModeStars_" + UIController.SelectedMissionMode + "_" + levelno, 0);

    }

    public static void SetTotalStarsInEachLevel(int newVal)
    {
        // Writes only when the run's LevelStar beats the stored count; newVal is then added to the
        // stored value and capped at 3, so stored 1 plus newVal 3 gives 4, saved as 3.
        if (UIController.LevelStar > GetTotalStarsInEachLevel(UIController.SelectedLevel))
        {
            int get_val = GetTotalStarsInEachLevel(UIController.SelectedLevel);
            get_val += newVal;
            if (get_val > 3)
            {
                get_val = 3;
            }

            PlayerPrefs.SetInt("MissionModeStars_" + UIController.SelectedMissionMode + "_" + UIController.SelectedLevel, get_val);
        }
    }
    #endregion
    void DisableAllStars()
    {
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                levelwiseStars[i].totalStar[j].SetActive(false);
            }
        }
    }
    public void CheckToUpdateLevelsUnlock()
    {
        // Repeated here because a mode switch calls this method directly, possibly for a mode that
        // has no key yet.
        Initialize();
        int val = 0, count = 0;

        // Every button starts locked with sprite 3, so levels past the unlocked count look locked;
        // levelList needs ten entries and LevelImgList at least four.
        for (int i = 0; i < 10; i++)
        {
            levelList[i].GetComponent<Button>().interactable = false;
            levelList[i].GetComponent<Image>().sprite = LevelImgList[3];
        }

        val = GetTotalUnlockLevels();
        DisableAllStars();
        LocalCounter = 0;
        // The first val levels get sprites 0, 1, 2, 0, 1 and so on, so levels 1 to 4 use sprites
        // 0, 1, 2 and 0.
        for (int i = 0; i < val; i++)
        {
            levelList[i].GetComponent<Image>().sprite = LevelImgList[LocalCounter];
            levelList[i].GetComponent<Button>().interactable = true;
            levelList[i].GetComponent<Image>().SetNativeSize();

            if (LocalCounter == 2)
            {
                LocalCounter = 0;
            }
            else
            {
                LocalCounter++;
            }

            //Sets The Number Of Stars Collecion In Each Level.
            count = GetTotalStarsInEachLevel(i + 1);
            // All stars were hidden above, so only level i+1's stored count is shown, and a count
            // above its number of star objects goes out of range.
            for (int j = 0; j < count; j++)
            {
                levelwiseStars[i].totalStar[j].SetActive(true);
            }

        }
    }

    /// <summary>
    /// val is the 1-based level number and is also used as an index minus one, so it must lie
    /// between 1 and 10.
    /// </summary>
    public void LevelsClick(int val)
    {
        LevelObjectiveDescription(val);
        UIController.SelectedLevel = val;
        playBtn.SetActive(true);
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        print("level clicked = " + val);
    }

    public void PlayBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }
    public void BackBtnClicked()
    {
        // The objective panels are hidden only after the coroutine's 0.1-second wait, while the
        // panel move and the tween start at once.
        StartCoroutine(WaitForDelay(0));
        // Moves the level panel to x 440 and keeps its current y.
        LevelUIPanel.transform.localPosition = new Vector2(440, LevelUIPanel.transform.localPosition.y);
        // Any mode other than 1 plays the mission mode tweens forward.
        uiController.PlayTweenAnim(2);
        playBtn.SetActive(false);

        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }

    }

    IEnumerator WaitForDelay(int val)
    {
        yield return new WaitForSeconds(0.1f);  //when level no and objective panel disappear
        // Only 0 has an action; other values just wait and end.
        switch (val)
        {
            case 0:
                #region   case 0:when Level.No and Objective Panel Disapper and Level Panel will appear  
                for (int i = 0; i < totalObjectivesList.Length; i++)
                {
                    totalObjectivesList[i].SetActive(false);
                }
                #endregion
                break;
        }
    }

    void LevelObjectiveDescription(int val)
    {
        int NoOfTask = 0;

        if (UIController.SelectedMissionMode == 1)
        {
            NoOfTask = EasyModeNoOfTask[val - 1];
        }
        else if (UIController.SelectedMissionMode == 2)
        {
            NoOfTask = MediumModeNoOfTask[val - 1];
        }else if (UIController.SelectedMissionMode == 3)
        {
            NoOfTask = HardModeNoOfTask[val - 1];
        }


        // Requires at least three entries in totalObjectivesList.
        for (int i = 0; i < 3; i++)
        {
            totalObjectivesList[i].SetActive(false);
        }

       
        for (int i = 0; i < 3; i++)
        {
            totalObjectivesList[i].SetActive(true);
        }
    }

}
