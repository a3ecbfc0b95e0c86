using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashPlaysMenuMusicAndATapLoadsMainMenuOnce()
    {
        Assert.Contains("[audio] play menu_music_clip", output.ToString());
        Find<SplashUI>("SplashUI").SceneChange();
        // The second tap must not queue a second load; only one MainMenu scene line is logged.
        Find<SplashUI>("SplashUI").SceneChange();
        Assert.Equal("Loading...", Find<Text>("Loading").text);
        // The load takes effect on the next frame.
        Engine.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Count("[scene] MainMenu"));
    }

    [Fact]
    public void MainMenuShowsGoldAndScoreAndTheCameraGlidesToItsSpot()
    {
        PlayerPrefs.SetInt("TotalCash", 120);
        // Score adds to what is stored, so from empty it reads 300.
        Constants.SetTotalScore(300);
        Menu();
        Engine.Wait(1);
        Assert.Equal("120", Find<Text>("TotalCash").text);
        Assert.Equal("300", Find<Text>("TotalScore").text);
        // After one second the camera must be at its menu spot.
        Assert.Equal("(0.00, 3.00, -8.00)", Engine.Find("Camera").transform.position.ToString());
        Assert.Contains("[ads] banner shown", output.ToString());
        Assert.Contains("[analytics] Main Menu", output.ToString());
    }

    [Fact]
    public void ModeChoiceRefreshesTheGridHidesMylevelarrayInModeThreeAndMovesTheCamera()
    {
        // Mode 3 has two levels open; mode 2 has no key, so only its first level is open.
        PlayerPrefs.SetInt("MissionMode_3", 2);
        Menu();
        Find<UIController>("UIController").PressedMissionMode(2);
        Assert.True(Active("MyLevels"));
        Assert.True(Find<Button>("LevelBtn1").interactable);
        Assert.False(Find<Button>("LevelBtn2").interactable);
        Find<UIController>("UIController").PressedMissionMode(3);
        Engine.Wait(1);
        Assert.True(Find<Button>("LevelBtn2").interactable);
        Assert.False(Find<Button>("LevelBtn3").interactable);
        Assert.False(Active("MyLevels"));
        // Choosing mode 3 moves the camera to this spot.
        Assert.Equal("(6.00, 2.00, -4.00)", Engine.Find("Camera").transform.position.ToString());
    }

    [Fact]
    public void LevelGridCyclesSpritesShowsEarnedStarsAndGreysLockedLevels()
    {
        // Four levels open in mode 1, and level 2 has earned 2 stars.
        PlayerPrefs.SetInt("MissionMode_1", 4);
        PlayerPrefs.SetInt("MissionModeStars_1_2", 2);
        Menu();
        // Open levels cycle green, blue, orange every three; the fifth is past the unlocked count.
        string[] sprites = { "LevelGreen", "LevelBlue", "LevelOrange", "LevelGreen", "LevelLocked" };
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(sprites[i], Find<Image>("LevelBtn" + (i + 1)).sprite.name);
            Assert.Equal(i < 4, Find<Button>("LevelBtn" + (i + 1)).interactable);
        }
        int shown = 0;
        foreach (Transform star in Engine.Find("LevelBtn2").transform)
        {
            shown += star.gameObject.activeSelf ? 1 : 0;
        }
        Assert.Equal(2, shown);
    }

    [Fact]
    public void UnlockAllOpensAllTenLevels()
    {
        PlayerPrefs.SetInt("Unlock_All", 1);
        Menu();
        Assert.True(Find<Button>("LevelBtn10").interactable);
    }

    [Fact]
    public void LevelPickShowsObjectivesAndPlayThenBackHidesThemAndPlaysTheModeTweens()
    {
        Menu();
        Find<LevelSelection>("LevelSelection").LevelsClick(3);
        Assert.Equal(3, UIController.SelectedLevel);
        Assert.True(Active("Objective1") && Active("PlayBtn"));
        Find<LevelSelection>("LevelSelection").BackBtnClicked();
        Engine.Wait(1);
        Assert.False(Active("Objective1") || Active("PlayBtn"));
        // Back slides the level panel out to 440 and the mode button to -600; PlayTweenAnim(1)
        // brings it back to 0.
        Assert.Equal(440, Engine.Find("LevelPanel").transform.localPosition.x);
        Assert.Equal(-600, Engine.Find("EasyMode").transform.localPosition.x);
        Find<UIController>("UIController").PlayTweenAnim(1);
        Engine.Wait(1);
        Assert.Equal(0, Engine.Find("EasyMode").transform.localPosition.x);
    }

    [Fact]
    public void LoadingShowsTheLevelFillsTheBarAndContinueLoadsGamePlay()
    {
        UIController.SelectedLevel = 4;
        Menu();
        Engine.Find("Loading").SetActive(true);
        Engine.Frame();
        Assert.Equal("level # 4", Find<Text>("LevelNo").text);
        Assert.False(Active("ContinueBtn"));
        Engine.Wait(2);
        Assert.True(Active("ContinueBtn"));
        Assert.False(Active("ProgressBarPanel"));
        Find<Loading>("Loading").ContinueBtnClicked();
        // The scene switch needs a short wait after Continue.
        Engine.Wait(0.2f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OptionsTurnMusicAndSoundOffAndOnAndKeepTheControl()
    {
        Menu();
        Engine.Find("Options").SetActive(true);
        Engine.Frame();
        OptionsUIController options = Find<OptionsUIController>("Options");
        options.MusicClicked();
        Assert.False(Constants.isMusicOn());
        Assert.False(Find<AudioSource>("SoundController").isPlaying);
        Assert.Equal("Off", Find<Image>("Music").sprite.name);
        options.MusicClicked();
        Assert.True(Find<AudioSource>("SoundController").isPlaying);
        options.SoundClicked();
        Assert.False(Constants.isSoundOn());
        options.CheckBoxClicked("buttons");
        Assert.Equal("buttons", Constants.GetVehicleControl());
        Assert.Equal("CheckboxOn", Find<Image>("Buttons").sprite.name);
    }

    [Fact]
    public void QuitDialogYesQuitsAndNoDoesNot()
    {
        Menu();
        Engine.Find("Quit").SetActive(true);
        Engine.Frame();
        Find<QuitUIController>("Quit").NoPressed();
        Assert.DoesNotContain("[quit]", output.ToString());
        Find<QuitUIController>("Quit").YesPressed();
        Assert.True(Engine.IsQuitting);
    }

    [Fact]
    public void StoreShowsFallbackPricesBillingGrantsNothingAndBackDestroysItInTheMenu()
    {
        Menu();
        Find<UIController>("UIController").StoreBtnClicked();
        Engine.Frame();
        Assert.Equal("3.99$", Find<Text>("GoldPack1").text);
        Assert.Equal("7.99$", Find<Text>("GoldPack3").text);
        // With no payment made, the pack grants no gold.
        Find<Store>("Store(Clone)").CurrencyPack("cp_1");
        Assert.Equal(0, Constants.GetTotalCash());
        Assert.Contains("[billing] cp_1: not paid", output.ToString());
        Find<Store>("Store(Clone)").BackBtnClicked();
        Assert.Null(Engine.Find("Store(Clone)"));
    }

    [Fact]
    public void MenuButtonsOpenOnePopupAtATimeAndUnlockAllIsNotPaid()
    {
        Menu();
        UIController ui = Find<UIController>("UIController");
        ui.FreeCashBtnClicked();
        // The second click and the Store click are ignored while a popup is open, so exactly one
        // FreeGold exists.
        ui.FreeCashBtnClicked();
        ui.StoreBtnClicked();
        Assert.Single(Engine.Objects, go => go.name == "FreeGold(Clone)");
        Assert.NotNull(Engine.Find("FreeGold(Clone)"));
        Assert.Null(Engine.Find("Store(Clone)"));
        ui.MoreGameBtnClicked();
        Assert.True(Active("MoreGames"));
        ui.RateUsBtn();
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=", output.ToString());
        ui.ExitBtnClicked();
        Assert.Contains("[ads] exit game panel", output.ToString());
        // An unpaid unlock must not write Unlock_All, so level 2 stays locked.
        ui.UnlockAll("unlock_all");
        Menu();
        Assert.False(PlayerPrefs.HasKey("Unlock_All"));
        Assert.False(Find<Button>("LevelBtn2").interactable);
    }

    [Fact]
    public void LuckyLevelShowsItsLevelAndClosingTheRewardMovesToTheNext()
    {
        PlayerPrefs.SetInt("luckyLevelStatus0", 1);
        Menu();
        Assert.Equal("on Level: 4", Find<Text>("BonusText").text);
        GameStatePanel lucky = Find<GameStatePanel>("LuckyLevels");
        lucky.showRewardPOP();
        int gold = Constants.GetTotalCash();
        // The reward is drawn at random from these three amounts.
        Assert.Contains(gold, new[] { 100, 150, 200 });
        Assert.Equal("You have been awarded with " + gold + " Gold", Find<Text>("BonusMsg").text);
        // Redraws up to 60 times until the 200 reward comes up.
        for (int i = 0; i < 60 && Find<Image>("Inventory").sprite.name != "Gold200"; i++)
        {
            lucky.showRewardPOP();
        }
        Assert.Equal("Gold200", Find<Image>("Inventory").sprite.name);
        Assert.Equal("You have been awarded with 200 Gold", Find<Text>("BonusMsg").text);
        lucky.disableCongratsPanel();
        // Closing the reward marks the next lucky level and moves the text on from level 4 to
        // level 7.
        Assert.Equal(1, PlayerPrefs.GetInt("luckyLevelStatus1"));
        Assert.Equal("On Level: 7", Find<Text>("BonusText").text);
        Assert.False(Active("Congrats"));
    }

    [Fact]
    public void VehiclePurchaseConfirmsTakesTheGoldAndTheCarIsDrivenNext()
    {
        PlayerPrefs.SetInt("TotalCash", 600);
        Menu();
        Find<VehicleSelection>("Garage").VehicleBuyBtnClicked(1);
        Assert.Equal("Confirmation", Find<Text>("Title").text);
        Find<PurchasingPopUp>("PurchasingPopUp").YesBtnClicked();
        // 600 - 500 = 100, so vehicle 1 costs 500 gold.
        Assert.Equal(100, Constants.GetTotalCash());
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle_1"));
        Assert.False(Active("PurchasingPopUp"));
        Play(1, 1);
        Assert.True(Active("Car2"));
        Assert.False(Active("Car1"));
    }

    [Fact]
    public void PurchaseWithoutEnoughGoldWarnsAndOffersTheStore()
    {
        PlayerPrefs.SetInt("TotalCash", 100);
        Menu();
        Find<VehicleSelection>("Garage").ColorBuyBtnClicked(1);
        Assert.Equal("Warning", Find<Text>("Title").text);
        Assert.True(Active("StoreBtn"));
        Assert.False(Active("YesBtn"));
        Find<PurchasingPopUp>("PurchasingPopUp").StoreBtnClicked();
        Assert.True(Active("StorePopUp"));
        // A warning must leave the gold unchanged.
        Assert.Equal(100, Constants.GetTotalCash());
    }

    [Fact]
    public void PopUpsShowTheirTextsAndCloseResumingTime()
    {
        Menu();
        Engine.Find("GaragePopUp").SetActive(true);
        Engine.Find("CarsPanel").SetActive(false);
        Engine.Frame();
        // Time is stopped so the test can show that closing restores it to 1.
        Time.timeScale = 0;
        GenericPopUp popUp = Find<GenericPopUp>("GaragePopUp");
        popUp.InitPopUp("Garage", "Pick a car", "OK");
        Assert.Equal("Pick a car", Find<Text>("Msg").text);
        popUp.ButtonCLicked();
        Assert.Null(Engine.Find("GaragePopUp"));
        Assert.True(Active("CarsPanel"));
        Assert.Equal(1, Time.timeScale);
        Menu();
        Engine.Find("GaragePopUp").SetActive(true);
        Engine.Frame();
        popUp = Find<GenericPopUp>("GaragePopUp");
        // With the back button shown, the main button leaves the popup open, and only the back
        // button closes it.
        popUp.backBtn.SetActive(true);
        popUp.ButtonCLicked();
        Assert.True(Active("GaragePopUp"));
        Time.timeScale = 0;
        popUp.BackButtonCLicked();
        Assert.Null(Engine.Find("GaragePopUp"));
        Assert.Equal(1, Time.timeScale);
        Find<UIController>("UIController").FreeCashBtnClicked();
        PopUp freeGold = Find<PopUp>("FreeGold(Clone)");
        freeGold.InitPopUp("Free Gold", "Watch a video", "Watch", "");
        Assert.Equal("Watch", Find<Text>("BtnText").text);
        freeGold.BackBtn();
        Assert.Null(Engine.Find("FreeGold(Clone)"));
    }

    [Fact]
    public void GarageCarTurnsWithAFingerElseSlowlyAndChangesStickers()
    {
        Menu();
        Transform car = Engine.Find("GarageCar").transform;
        float start = car.localEulerAngles.y;
        Engine.TouchMoved(100);
        // A 100-pixel drag turns the car by 100 * 2 * 0.8 / 60 ≈ 2.67 degrees, checked to 2
        // decimals.
        Assert.Equal(start - 100 * 2 * 0.8f / 60, car.localEulerAngles.y, 2);
        float turned = car.localEulerAngles.y;
        Engine.Wait(1);
        // With no finger, the car turns 2 * 0.1 = 0.2 degrees in one second.
        Assert.Equal(turned - 2 * 0.1f, car.localEulerAngles.y, 2);
        Find<Stickers>("GarageCar").StickersTexturesChange(2);
        Assert.Equal("Stars", Find<MeshRenderer>("StickerRight").material.name);
    }

    [Fact]
    public void ScreenFadesInAndOut()
    {
        Menu();
        Find<ScreenFaderSB>("ScreenFader").FadeIn();
        Engine.Wait(1.5f);
        // A 1.5-second wait must be enough for a full fade in either direction.
        Assert.True(Find<Image>("ScreenFader").color.a >= 1);
        ScreenFaderSB.SF_Instance.FadeOut();
        Engine.Wait(1.5f);
        Assert.True(Find<Image>("ScreenFader").color.a <= 0);
    }

    [Fact]
    public void OneSoundControllerIsKeptAndItsClipsFollowTheSettings()
    {
        SoundController sound = Find<SoundController>("SoundController");
        Menu();
        // The controller created in Splash survives into MainMenu, and no second one exists.
        Assert.Same(sound, Object.FindObjectOfType<SoundController>());
        // With both set to 1, the button and level-complete clips stay silent, but after
        // setSound(0) the wrongParking one-shot plays.
        Constants.setSound(1);
        Constants.setMusic(1);
        sound.ButtonSoundPlay();
        sound.LevelCompleteSound();
        Assert.DoesNotContain("btn_sound_clip", output.ToString());
        Assert.DoesNotContain("level_complete", output.ToString());
        Constants.setSound(0);
        sound.WrongParking();
        Assert.Contains("[audio] one shot wrongParking", output.ToString());
    }

    [Fact]
    public void ProgressAndSettingsAreKeptFromRunToRun()
    {
        // Deleting the prefs file makes the first run start empty, so the second run can only see
        // what the first run saved.
        System.IO.File.Delete("playerprefs.txt");
        System.Console.SetIn(new System.IO.StringReader("call SplashUI SceneChange\nwait 0.1\ncall Options SetActive true\nwait 0.1\ncall Options MusicClicked\nquit\n"));
        // The first run taps Splash, opens Options, turns music off and quits. The second run only
        // shows the state.
        Program.Main();
        System.Console.SetIn(new System.IO.StringReader("show\n"));
        Program.Main();
        Assert.False(Constants.isMusicOn());
        Assert.True(PlayerPrefs.HasKey("NowDate"));
    }

    [Fact]
    public void GoldNeverGoesBelowZeroAndScoreAddsUp()
    {
        Constants.SetTotalCash(30);
        // Spending more than is held stops at 0: 30 - 50 gives 0, not -20.
        Constants.ConsumeTotalCash(50);
        Assert.Equal(0, Constants.GetTotalCash());
        Constants.SetTotalScore(40);
        // Each call adds, so 40 + 2 gives 42.
        Constants.SetTotalScore(2);
        Assert.Equal(42, Constants.GetTotalScore());
    }
}
