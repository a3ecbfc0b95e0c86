using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the Splash scene with empty PlayerPrefs, time running and the game's statics at their start.
public abstract class GameTest
{
    protected static readonly string[] Wheels = { "Wheel_FL", "Wheel_FR", "Wheel_BL", "Wheel_BR" };
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        // Statics are reset before Splash loads so its scripts start from these values.
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Engine.IsQuitting = false;
        UIController.SelectedMissionMode = 1;
        UIController.SelectedLevel = 1;
        UIController.LevelStar = 1;
        UIManager.isPlayerDieOnce = false;
        // Every tagged log line goes into this writer, which Contains and Count search.
        System.Console.SetOut(output);
        Engine.LoadScene("Splash");
        Engine.Frame();
    }

    protected static T Find<T>(string name)
    {
        return Engine.Find(name).GetComponent<T>();
    }

    protected static bool Active(string name)
    {
        // A missing object counts as inactive instead of throwing.
        return Engine.Find(name) != null && Engine.Find(name).activeInHierarchy;
    }

    protected static void Menu()
    {
        Engine.LoadScene("MainMenu");
        Engine.Frame();
    }

    protected static void Play(int mode, int level)
    {
        UIController.SelectedMissionMode = mode;
        UIController.SelectedLevel = level;
        Engine.LoadScene("GamePlay");
        Engine.Frame();
    }

    protected static void Park()
    {
        foreach (string wheel in Wheels)
        {
            Engine.Enter(Engine.Find(wheel), Engine.Find("Parking"));
        }
        // All four wheels enter Parking first, then five seconds pass.
        Engine.Wait(5);
    }

    protected int Count(string text)
    {
        // Splitting gives one more piece than there are matches, e.g. "a-a-a" split on "-" gives 3
        // pieces, so 2 matches. Empty output gives 0.
        return output.ToString().Split(text).Length - 1;
    }
}
