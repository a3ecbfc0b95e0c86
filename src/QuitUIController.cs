/*
 * Handles the yes and no buttons of a quit prompt, playing the click sound when a SoundController
 * exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitUIController : MonoBehaviour {

    public AudioClip clickClip;
    private SoundController soundController;

    void Start()
    {
        soundController = FindObjectOfType<SoundController>();
    }
	public void YesPressed()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        Application.Quit();
    }

    public void NoPressed()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        // No keeps the app running and only frees assets that nothing references.
        Resources.UnloadUnusedAssets();
    }
}
