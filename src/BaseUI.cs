using UnityEngine;

public class BaseUI : MonoBehaviour {

    SoundController soundController;
    UIManager uiManager;
    // Use this for initialization
    //.. when ui showing the game will be pause and the update function 
    //is no longer working.
    void OnEnable()
    {
        Time.timeScale = 0;
    }
	void Start () {

        soundController = FindObjectOfType<SoundController>();
    }

    //.. UI Buttons Events...

    // Play again the same level
    public void Replay()
    {
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.ShowAdmobInterstetials();
        }

        if (soundController != null)
        {
           soundController.ButtonSoundPlay();
            soundController.GetComponent<AudioSource>().loop = enabled;
        }
        Time.timeScale = 1;//back to the normal time ofGame
        AudioListener.volume = 1;
        AudioListener.pause = false;

        Application.LoadLevel(Application.loadedLevel);//Play again the game
        
      

       
    }

    // Go to the home page
    public void Home()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
            soundController.GetComponent<AudioSource>().loop = enabled;
        }

        Time.timeScale = 1;
        AudioListener.volume = 1;
        AudioListener.pause = false;


        Application.LoadLevel("MainMenu");

        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.ShowAdmobInterstetials();
        }

    }

    //Resume the game;

    public void Resume()
    {

        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }

        AudioListener.volume = 1;
        AudioListener.pause = false;
        Time.timeScale = 1;//reset gamerunning speed as orignal
        this.gameObject.SetActive(false);
       
    }

    //.. store


    public void StoreBtnClicked()
    {
        FindObjectOfType<UIManager>().storePanel.SetActive(true);
    }
}
