/*
 * Keeps one persistent audio object that plays every game sound through its single AudioSource.
 * The first instance survives scene loads and later copies destroy themselves. Music-style calls
 * replace the source's clip and restart it, so each cuts off the one before. Effects use
 * PlayOneShot and layer over the current clip. Music calls check the music setting and effects
 * check the sound setting.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

    /// <summary>
    /// Static, so it stays true across scene loads; once the first instance sets it, every later
    /// instance is destroyed.
    /// </summary>
    private static bool objCreated = false;

    public AudioClip menu_music_clip, ingame_music_clip;
    public AudioClip btn_sound_clip;
    public AudioClip In_Game_Siren;
    public AudioClip level_complete;
    public AudioClip game_over;
    public AudioClip wrongParking;
    public AudioClip rightParking;
    public AudioClip timerCounter;
    public AudioClip finalTimeCounter;
    public AudioClip carCrash;
    public AudioClip starsCollect;

    void Awake()
    {
        if (!objCreated)
        {
            DontDestroyOnLoad(gameObject);
            objCreated = true;
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the lines below still run for the
            // copy.
            Destroy(gameObject);
        }

        // Unpauses and restores full volume for all audio whenever any instance awakes.
        AudioListener.pause = false;
        AudioListener.volume = 1f;
    }

    public void MenuMusicPlay()
    {
        if (Constants.isMusicOn())
        {
            gameObject.GetComponent<AudioSource>().clip = menu_music_clip;
            GetComponent<AudioSource>().Play();
            print("menu music");
        }
    }

    public void IngameMusicPlay()
    {
        if (Constants.isMusicOn())
        {
            gameObject.GetComponent<AudioSource>().clip = ingame_music_clip;
            GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// With music on, this restarts the menu track from its start rather than resuming it; with
    /// music off, it stops the source.
    /// </summary>
    public void StopMusicCheck()
    {
        if (Constants.isMusicOn())
        {
            MenuMusicPlay();
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    public void IngamePoliceSiren()
    {
        // Unlike the other calls it checks neither setting, and it replaces whatever music clip is
        // currently playing.
        gameObject.GetComponent<AudioSource>().clip = In_Game_Siren;
        GetComponent<AudioSource>().Play();
    }

    public void ButtonSoundPlay()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(btn_sound_clip, 1f);
        }
    }

    public void RightParking()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(rightParking, 1f);
        }
    }

    public void WrongParking()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(wrongParking, 1f);
        }
    }

    public void TimeCounter()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(timerCounter, 1f);
        }
    }

    public void FinalTimerCounter()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(finalTimeCounter, 1f);
        }
    }

    public void StarsSoundPlay()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(starsCollect, 1f);
        }
    }

    public void CarCrashSoundPlay()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(carCrash, 1f);
        }
    }
    public void LevelCompleteSound()
    {
        if (Constants.isMusicOn())
        {
            gameObject.GetComponent<AudioSource>().clip = level_complete;
            GetComponent<AudioSource>().Play();
        }
    }
    public void GameOverSound()
    {
        if (Constants.isMusicOn())
        {
            gameObject.GetComponent<AudioSource>().clip = game_over;
            GetComponent<AudioSource>().Play();
        }
    }
}
