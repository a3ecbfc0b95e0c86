/*
 * Opens the splash scene by starting menu music and keeping the screen awake, then loads MainMenu
 * once when tapped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashUI : MonoBehaviour
{
    private SoundController soundController;
    public GameObject[] hideObj;
    public Text Loading_txt;
    bool isSceneClicked;
    void Start()
    {
        //This is for Sound Controller
        if (FindObjectOfType<SoundController>() != null)
        {
            soundController = FindObjectOfType<SoundController>();
            soundController.MenuMusicPlay();
        }
        isSceneClicked = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void SceneChange()
    {
        // The flag makes repeated taps load only once; the text still shows because LoadScene
        // switches scenes on the next frame.
        if (!isSceneClicked)
        {
            SceneManager.LoadScene("MainMenu");
            Loading_txt.text = "Loading...";
            isSceneClicked = true;
        }
    }
}
