/*
 * Drives the level loading screen: each time it is enabled it shows an interstitial ad and
 * restarts a progress fill that Update advances every frame. A full bar swaps the bar's panel for
 * the continue button. The button hides the banner, plays the click sound and loads the GamePlay
 * scene a tenth of a second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Image ProgressBarSlider;
    public GameObject ProgressBarPanel;
    private bool isProgBarStart;
    public GameObject continueBtn;
    private SoundController soundController;
    public Text levelNo;
    void OnEnable()
    {
        isProgBarStart = true;

        IntegrationManager.Instance.ShowAdmobInterstetials();//show interstetials when we open level loading screen;
    }

    void Start()
    {
        soundController = FindObjectOfType<SoundController>();
        LevelNoHeadingUpdateUI();
    }

    void Update()
    {
        // Adds 0.01 per frame, so an empty bar fills in about 100 frames; clearing the flag stops
        // further steps once the bar is full.
        if (ProgressBarSlider.fillAmount <= 1 && isProgBarStart)
        {
            ProgressBarSlider.fillAmount += 0.01f;
            if (ProgressBarSlider.fillAmount >= 1)
            {
                isProgBarStart = false;
                continueBtn.SetActive(true);
                ProgressBarPanel.SetActive(false);
            }
        }
    }


    #region for Updating Level No
    void LevelNoHeadingUpdateUI()
    {
        // With SelectedLevel 3 this reads "level # 3".
        levelNo.text="level # "+UIController.SelectedLevel;
    }
    #endregion

    public void ContinueBtnClicked()
    {
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.HideBanner();
        }

        StartCoroutine(WaitForDelay(1));
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }

    IEnumerator WaitForDelay(int val)
    {
        yield return new WaitForSeconds(0.1f);
        switch (val)
        {
            case 1:
                SceneManager.LoadScene("GamePlay");
                break;
        }
    }
}
