/*
 * Activates the level for the chosen mission mode when the object is enabled, then turns on the
 * saved vehicle at that level's spawn point. Each mode owns a block of ten LevelList entries, so
 * levelNo is the selected level plus an offset of 0, 10 or 20.
 */
using UnityEngine;
public class LevelManager : MonoBehaviour
{

    public enum Modes
    {
             None, 
             Survival,
             Arena,
             LapSystem,
    }

    public GameObject[] CarsList;
    public Material[] CarMat;
  
    public GameObject[] LevelList;

    [HideInInspector]
    public Level currlevel;

    public Modes ModeName;

   int CarIndex;
    public int levelNo;

    void OnEnable()
    {
        CheckLevelToEnable();
    }

    void CarEnable()
    {
        // Falls back to the first car when no vehicle choice is saved.
        CarIndex = PlayerPrefs.GetInt("SelectedVehicle", 0);
        CarsList[CarIndex].SetActive(true);
        CarsList[CarIndex].transform.localPosition = currlevel.vehiclePos.localPosition;
        CarsList[CarIndex].transform.localEulerAngles = currlevel.vehiclePos.localEulerAngles;
        print("vehicle pos after "+currlevel.vehiclePos.localPosition);
        
    }

    void CheckLevelToEnable()
    {
        if (UIController.SelectedMissionMode == 1)
        {
            ModeName = Modes.Survival;
            levelNo = UIController.SelectedLevel;
        }
        else if (UIController.SelectedMissionMode == 2)
        {
            ModeName = Modes.Arena;
            levelNo = 10 + UIController.SelectedLevel;
        }
        else if (UIController.SelectedMissionMode == 3)
        {
            ModeName = Modes.LapSystem;
            levelNo = 20 + UIController.SelectedLevel;
        }
        // levelNo counts from 1, so Arena level 3 gives levelNo 13 and LevelList index 12.
        LevelList[levelNo - 1].SetActive(true);
        currlevel = LevelList[levelNo - 1].GetComponent<Level>();
        print("vehicle pos " + currlevel.vehiclePos.localPosition);
        // This call must come after currlevel is set, because the car copies that level's spawn
        // transform.
        CarEnable();
    }
}
