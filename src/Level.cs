/*
 * Counts down the level timer and shows it as whole seconds, turning the text red in the last ten
 * seconds. When it runs out before the level-clear panel appears, it shows the game-over panel
 * once and reports the failure.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {


    
    public Transform vehiclePos;
    public Text TimeText;



    UIManager ui_manager;
    /// <summary>
    /// Remaining seconds. The last frame can take it slightly below zero.
    /// </summary>
    public float time = 100;

   
    bool OnceCall;

    void Start()
    {
        ui_manager = FindObjectOfType<UIManager>();

      
    }
    void Update()
    {

        if (time > 0)
        {
            // Mathf.Round gives the shown number: 10.4 shows "10" and 10.6 shows "11".
            TimeText.text = "" + Mathf.Round(time);
            time -= Time.deltaTime;
        }


        if(time > 10)
        {
            TimeText.color = Color.white;
        }
        else
        {
            TimeText.color = Color.red;
        }
        // A level-clear panel that is already showing, such as the one Parking opens, stops the
        // timer from failing the level.
        if (time <= 0  && !ui_manager.levelClearPanel.activeInHierarchy)
        {
            // OnceCall makes the panel, the analytics and the PlayerPrefs writes happen only on
            // the first frame after time runs out.
            if (!OnceCall)
            {

            
            ui_manager.gameOverPanel.SetActive(true);
            print("gameoverww");
            FindObjectOfType<UIManager>().BtnsPanel.SetActive(false);
            if (IntegrationManager.Instance != null)   
            {
                IntegrationManager.Instance.GameFailPanel();
                IntegrationManager.Instance.UpdateAnalytics("Game Over Times up");
            }

            //resetting the playerprefs
            OnceCall = true;
            PlayerPrefs.SetInt("isPlayerDieOnce", 0);
            UIManager.isPlayerDieOnce = true;


            }
        }
    }
    /// <summary>
    /// Each of these adds a fixed number of seconds. None of them is capped, and none clears
    /// OnceCall.
    /// </summary>
    public void TimeIncrement1()
    {
        time = time + 80.0f;
    }
    public void TimeIncrement2()
    {
        time = time + 44.0f;
    }

    public void TimeIncrement3()
    {
        time = time + 50.0f;
    }

    public void TimeIncrement4()
    {
        time = time + 55.0f;
    }
    public void TimeIncrement5()
    {
        time = time + 45.0f;
    }

    public void TimeIncrement6()
    {
        time = time + 99.0f;
    }

    public void GoalPoint_Time()
    {
        time = time + 15.0f;

    }

}
