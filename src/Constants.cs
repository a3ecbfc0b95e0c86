/*
 * Wraps PlayerPrefs keys for the sound and music switches, total cash, total score and the vehicle
 * control mode. Each call reads or writes the stored value straight away.
 */
using UnityEngine;

public static class Constants
{


    public static bool isSoundOn()
    {
        // A stored 0, or no key at all, means sound is on. Any other value means off, so
        // setSound(1) turns it off.
        if (PlayerPrefs.GetInt("sound", 0) == 0)
            return true;
        else
            return false;
    }

    public static bool isMusicOn()
    {
        if (PlayerPrefs.GetInt("music", 0) == 0)
            return true;
        else
            return false;
    }

    public static void setMusic(int val)
    {
        PlayerPrefs.SetInt("music", val);
    }

    public static void setSound(int val)
    {
        PlayerPrefs.SetInt("sound", val);
    }

    //Total Cash…

    public static int GetTotalCash()
    {
        // Returns 0 until some cash has been stored.
        return PlayerPrefs.GetInt("TotalCash", 0);
    }

    //This function adds to the total cash
    public static void SetTotalCash(int newVal)
    {
        int currentScore = GetTotalCash();
        // Adds to the stored amount rather than replacing it: 100 stored plus 150 gives 250.
        int score = currentScore + newVal;
        PlayerPrefs.SetInt("TotalCash", score);
    }


    //This function takes from the total cash, never below zero
    public static void ConsumeTotalCash(int consumeCash)
    {
        int currentScore = GetTotalCash();
        int score = currentScore - consumeCash;
        // Clamps at zero: 50 stored minus 80 stores 0.
        score = (score < 0) ? 0 : score;
        PlayerPrefs.SetInt("TotalCash", score);
    }

    //Total Score…

    public static int GetTotalScore()
    {
        return PlayerPrefs.GetInt("TotalScore", 0);
    }

    //This function adds to the total score
    public static void SetTotalScore(int newVal)
    {
        int currentScore = GetTotalScore();
        int score = currentScore + newVal;
        PlayerPrefs.SetInt("TotalScore", score);
    }


    public static string GetVehicleControl()
    {
        // Falls back to "tilt" when no control mode has been saved.
        return PlayerPrefs.GetString("VehicleControl", "tilt");
    }
    public static void SetVehicleControl(string newVal)
    {
        PlayerPrefs.SetString("VehicleControl", newVal);
    }
}
