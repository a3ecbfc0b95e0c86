/*
 * Shows the level-complete rewards when the panel starts. Start first saves progress: a star if
 * the player never died, the unlocked levels, and the level's best star count. It then notifies
 * IntegrationManager, and UpdateUI fills the labels and adds the total to the saved score and the
 * star bonus to the saved cash.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteUI : BaseUI
{

    public Text levelBonus_lbl;
    public Text starCollectBonus_lbl;
    public Text ringBonus_lbl;
    public Text totalBonus_lbl;
    public Text Drift_label;

    int levelBonus;
    int starBonus;
    int ringBonus;
    int totalBonus;
    int Driftbonus;

    public GameObject doubleBonusBtn;

    public AudioClip scoreCounter_Clip;
    // Use this for initialization
    void OnEnable()
    {


      



    }
    void Start()
    {


        //.. when player completes the level then level star will increment
        //also when player dies and complete the level by timisup then it will not increment the level star
        if (!UIManager.isPlayerDieOnce)
            UIController.LevelStar += 1;
        LevelSelection.SetTotalUnlockLevels();

        // Only a higher star count is saved, so replaying a level never lowers its stored stars.
        if (LevelSelection.GetTotalStarsInEachLevel(UIController.SelectedLevel) < UIController.LevelStar)
            LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);

        if (IntegrationManager.Instance != null)
        {

            IntegrationManager.Instance.GameCompletePanel();
            IntegrationManager.Instance.UpdateAnalytics("LevelCompletePanel");

        }


        UpdateUI();

      
    }

   
    void UpdateUI()
    {
        levelBonus = 100;
        starBonus = 50;
        // The integer Random.Range excludes its upper value, so the drift bonus is 100 to 299. For
        // example, 150 gives a total of 100 + 50 + 150 = 300 with the ring bonus at its default
        // zero.
        Driftbonus = Random.Range(100, 300);

        totalBonus = levelBonus + starBonus + ringBonus + Driftbonus;

        levelBonus_lbl.text = "" + levelBonus;
        starCollectBonus_lbl.text = "" + starBonus;
        ringBonus_lbl.text = "" + ringBonus;
        Drift_label.text = "" + Driftbonus;
        totalBonus_lbl.text = "" + totalBonus;
        // The score gets the whole total, while cash gets only the star bonus.
        Constants.SetTotalScore(totalBonus);
        Constants.SetTotalCash(starBonus);
    }

    public void NextPressed()
    {
        Time.timeScale = 1;
        Home();
    }
}
