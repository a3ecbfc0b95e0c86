using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest
{
    [Fact]
    public void TheChosenModesLevelAndTheSelectedCarAreEnabledAtTheLevelsStart()
    {
        PlayerPrefs.SetInt("SelectedVehicle", 1);
        for (int mode = 1; mode <= 3; mode++)
        {
            Play(mode, 3);
            Assert.True(Active("Level" + (10 * (mode - 1) + 3)));
            Assert.Equal(Engine.Find("StartSpot").transform.localPosition, Engine.Find("Car2").transform.localPosition);
            Assert.True(Active("Car2"));
        }
    }

    [Fact]
    public void TimerCountsDownTurnsRedAndTakesBonuses()
    {
        Play(1, 1);
        Engine.Wait(1);
        Text timeText = Find<Text>("TimeText");
        Assert.Equal("99", timeText.text);
        Assert.Equal(Color.white, timeText.color);
        Level level = Find<Level>("Level1");
        level.time = 10.2f;
        Engine.Wait(0.5f);
        Assert.Equal("10", timeText.text);
        Assert.Equal(Color.red, timeText.color);
        level.TimeIncrement1();
        Engine.Frame();
        Assert.Equal(Color.white, timeText.color);
    }

    [Fact]
    public void TimeUpShowsGameOverOnceHidesTheButtonsAndTellsAnalytics()
    {
        Play(1, 1);
        Find<Level>("Level1").time = 0.5f;
        Engine.Wait(2);
        Assert.True(Active("GameOver"));
        Assert.False(Active("BtnsPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(UIManager.isPlayerDieOnce);
        Assert.Equal(1, Count("gameoverww"));
        Assert.Contains("[analytics] Game Over Times up", output.ToString());
    }

    [Fact]
    public void ParkingAllFourWheelsFillsTheTimerThenShowsTheLevelClearPanel()
    {
        Play(1, 1);
        Engine.Enter(Engine.Find("Wheel_FL"), Engine.Find("Parking"));
        Assert.Equal("ParkingWheel", Find<MeshRenderer>("Parking").material.name);
        Park();
        Assert.Equal("ParkingDone", Find<MeshRenderer>("Parking").material.name);
        Assert.Equal(Color.green, Find<Image>("TimerImg").color);
        Assert.Contains("[audio] one shot rightParking", output.ToString());
        Assert.True(Active("LevelClear"));
    }

    [Fact]
    public void TheParkingTimerFillsOnlyWithAllFourWheelsAndResetsOnlyWhenAllAreOff()
    {
        Play(1, 1);
        GameObject parking = Engine.Find("Parking");
        for (int i = 0; i < 3; i++)
        {
            Engine.Enter(Engine.Find(Wheels[i]), parking);
        }
        Engine.Wait(0.5f);
        Assert.Equal(0, Find<Image>("TimerImg").fillAmount);
        Engine.Enter(Engine.Find(Wheels[3]), parking);
        Engine.Wait(0.5f);
        Engine.Exit(Engine.Find(Wheels[0]), parking);
        Assert.Contains("[audio] one shot wrongParking", output.ToString());
        Assert.True(Find<Image>("TimerImg").fillAmount > 0);
        Assert.True(Active("Timer"));
        for (int i = 1; i < 4; i++)
        {
            Engine.Exit(Engine.Find(Wheels[i]), parking);
        }
        Assert.Equal(0, Find<Image>("TimerImg").fillAmount);
        Assert.False(Active("Timer"));
        Assert.Equal("ParkingIdle", Find<MeshRenderer>("Parking").material.name);
    }

    [Fact]
    public void LevelClearUnlocksTheNextLevelKeepsStarsAddsScoreAndGoldAndNextGoesHome()
    {
        Menu();
        Play(1, 1);
        Park();
        Engine.Frame();
        Assert.Equal(2, LevelSelection.GetTotalUnlockLevels());
        Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(1));
        Assert.Equal(Find<Text>("TotalBonus").text, Constants.GetTotalScore().ToString());
        Assert.Equal(50, Constants.GetTotalCash());
        Find<LevelCompleteUI>("LevelClear").NextPressed();
        Engine.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Find<Button>("LevelBtn2").interactable);
    }

    [Fact]
    public void AStarIsWithheldWhenThePlayerRanOutOfTimeBefore()
    {
        UIManager.isPlayerDieOnce = true;
        Play(1, 1);
        Park();
        Engine.Frame();
        Assert.Equal(1, LevelSelection.GetTotalStarsInEachLevel(1));
    }

    [Fact]
    public void LevelsUnlockOnlyFromTheHighestAndStarsAreCappedAtThreeAndKeptAtBest()
    {
        PlayerPrefs.SetInt("MissionMode_1", 3);
        UIController.SelectedLevel = 2;
        LevelSelection.SetTotalUnlockLevels();
        Assert.Equal(3, LevelSelection.GetTotalUnlockLevels());
        UIController.SelectedLevel = 3;
        LevelSelection.SetTotalUnlockLevels();
        Assert.Equal(4, LevelSelection.GetTotalUnlockLevels());
        PlayerPrefs.SetInt("MissionMode_1", 10);
        UIController.SelectedLevel = 10;
        LevelSelection.SetTotalUnlockLevels();
        Assert.Equal(10, LevelSelection.GetTotalUnlockLevels());

        UIController.LevelStar = 2;
        LevelSelection.SetTotalStarsInEachLevel(2);
        UIController.LevelStar = 3;
        LevelSelection.SetTotalStarsInEachLevel(3);
        Assert.Equal(3, LevelSelection.GetTotalStarsInEachLevel(10));
        UIController.LevelStar = 1;
        LevelSelection.SetTotalStarsInEachLevel(1);
        Assert.Equal(3, LevelSelection.GetTotalStarsInEachLevel(10));
    }

    [Fact]
    public void LuckyLevelClearShowsTheBonusButtonAndHand()
    {
        Play(1, 4);
        Park();
        Engine.Frame();
        Assert.Equal("on Level: 4", Find<Text>("BonusText").text);
        Assert.True(Find<Button>("BonusBtn").interactable);
        Assert.True(Active("Hand"));
    }

    [Fact]
    public void PausePanelPausesTimeAndItsButtonsResumeReplayGoHomeAndOpenTheStore()
    {
        Play(1, 1);
        Engine.Find("Pause").SetActive(true);
        Engine.Frame();
        Assert.Equal(0, Time.timeScale);
        BaseUI pause = Find<BaseUI>("Pause");
        pause.StoreBtnClicked();
        Assert.True(Active("Store"));
        Find<Store>("Store").BackBtnClicked();
        Assert.False(Active("Store"));
        Assert.NotNull(Engine.Find("Store"));
        pause.Resume();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("Pause"));
        pause.Replay();
        Engine.Frame();
        Assert.Equal(2, Count("[scene] GamePlay"));
        Engine.Find("GameOver").SetActive(true);
        Find<GameOverUI>("GameOver").Home();
        Engine.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ArrowPointsAtTheNextCheckpointAndPassingOneMovesOn()
    {
        Play(1, 1);
        Engine.Frame();
        Transform arrow = Engine.Find("Arrow").transform;
        Assert.Equal(26.57f, arrow.rotation.eulerAngles.y, 2);
        GameObject checkpoint = Engine.Find("Checkpoint1");
        Engine.Enter(Engine.Find("Car1"), checkpoint);
        Assert.True(checkpoint == null);
        Engine.Frame();
        Assert.Equal(33.69f, arrow.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void GateOpensAsThePlayerEntersAndClosesAsItLeaves()
    {
        Play(1, 1);
        Engine.Enter(Engine.Find("Car1"), Engine.Find("Gate"));
        Engine.Wait(1.1f);
        Assert.Equal(90, Engine.Find("DoorLeft").transform.localEulerAngles.y);
        Engine.Exit(Engine.Find("Car1"), Engine.Find("Gate"));
        Engine.Wait(1.1f);
        Assert.Equal(0, Engine.Find("DoorLeft").transform.localEulerAngles.y);
    }

    [Fact]
    public void TrafficCarGetsARandomColourItsWheelsStopAndContactsAreLogged()
    {
        Play(1, 1);
        CarColorChange traffic = Find<CarColorChange>("TrafficCar");
        Assert.Contains(traffic.bodyMesh.material, traffic.CarColorList);
        Assert.True(traffic.tweenRotaionList[0].enabled);
        Engine.Wait(traffic.DisableTime);
        Assert.False(traffic.tweenRotaionList[0].enabled);
        Engine.Enter(Engine.Find("Car1"), Engine.Find("TrafficCar"));
        Assert.Contains("Traffic enter Collider with  Player", output.ToString());
    }
}
