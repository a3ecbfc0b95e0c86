/*
 * Builds the objects of each scene in code, the way a scene file would. Register gives the engine
 * one builder per scene name. Each builder creates GameObjects, attaches the game's scripts and
 * fills the public fields those scripts read. Obj names, tags, parents and activates an object;
 * Add and Label build on it to give the object one component or a text. Sprites and Materials make
 * named assets. Many panels start inactive so the scripts can show them later, and the store and
 * free gold pop-up are handed to Engine.Prefab once built.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The game's three scenes, built in code in place of Unity's scene files: the objects that the scripts look up and
// the fields they read. Art is blank: named sprites, materials and clips.
public static class Scenes
{
    /// <summary>
    /// These are the names that Program's first LoadScene and the scripts' scene loads ask for.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("GamePlay", GamePlay);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        // With worldPositionStays false the local position stays zero, so a new child sits at its
        // parent's origin; a null parent makes a root object.
        go.transform.SetParent(parent == null ? null : parent.transform, false);
        // Activation comes after parenting, so an object made active under an inactive parent
        // still stays out of the hierarchy until that parent is shown.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        // The new object carries only its transform and the one component T.
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Sprite[] Sprites(params string[] names)
    {
        // Each name gives a new asset, so equal names in two calls still give two different
        // objects.
        return names.Select(n => new Sprite(n)).ToArray();
    }

    static Material[] Materials(params string[] names)
    {
        return names.Select(n => new Material(n)).ToArray();
    }

    static void Splash()
    {
        SoundController sound = Add<SoundController>("SoundController");
        sound.gameObject.AddComponent<AudioSource>();
        // Every public AudioClip field of SoundController gets a clip named after the field, so a
        // clip field added to that script is filled here without a change to this code.
        foreach (var clip in typeof(SoundController).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            clip.SetValue(sound, new AudioClip(clip.Name));
        }
        Obj("IntegrationManager").AddComponent<IntegrationManager>();
        SplashUI splash = Add<SplashUI>("SplashUI");
        splash.hideObj = new GameObject[0];
        splash.Loading_txt = Label("Loading", splash.gameObject);
    }

    static void MainMenu()
    {
        // The UIController's object also serves as the menu canvas: the menu widgets below are
        // made its children.
        UIController ui = Add<UIController>("UIController");
        GameObject canvas = ui.gameObject;
        ui.CamPosition = Obj("Camera").transform;
        // Two camera targets, both pitched 15 degrees by Spot: MenuSpot at (0, 3, -8) turned 10
        // degrees, and LevelSpot at (6, 2, -4) turned 60.
        ui.Targetposition = new[] { Spot("MenuSpot", new Vector3(0, 3, -8), 10), Spot("LevelSpot", new Vector3(6, 2, -4), 60) };
        ui.totalCash = Label("TotalCash", canvas);
        ui.totalScore = Label("TotalScore", canvas);
        ui.unlockAll_txt = Label("UnlockAll", canvas, "Unlock All");
        ui.moreGames = Obj("MoreGames", canvas, false);
        // One tween per mode, spaced 150 down by index: HardMode, at index 2, slides from (0,
        // -300, 0) to (-600, -300, 0) once enabled.
        ui.missionModeAnim = new[] { "EasyMode", "MediumMode", "HardMode" }.Select((n, i) => ModeTween(n, canvas, i)).ToArray();
        // The store and the free gold pop-up are built as active root objects before they go to
        // Engine.Prefab. The StorePopUp is different: it is kept inactive inside this scene.
        ui.storeUI = StorePanel("Store", null, true);
        Engine.Prefab(ui.storeUI);
        PopUp freeGold = Add<PopUp>("FreeGold");
        freeGold.title_txt = Label("Title", freeGold.gameObject);
        freeGold.msg_txt = Label("Msg", freeGold.gameObject);
        freeGold.btn_txt = Label("BtnText", freeGold.gameObject);
        ui.freeCash = freeGold.gameObject;
        Engine.Prefab(ui.freeCash);

        LevelSelection levels = Add<LevelSelection>("LevelSelection", canvas);
        levels.LevelUIPanel = Obj("LevelPanel", levels.gameObject);
        levels.LevelImgList = Sprites("LevelGreen", "LevelBlue", "LevelOrange", "LevelLocked");
        // Ten level buttons: index i holds LevelBtn(i+1), each with a Button, an Image and three
        // star children, recorded in levelwiseStars at the same index.
        levels.levelList = new GameObject[10];
        levels.levelwiseStars = new LevelSelection.Stars[10];
        for (int i = 0; i < 10; i++)
        {
            GameObject button = Obj("LevelBtn" + (i + 1), levels.LevelUIPanel);
            button.AddComponent<Button>();
            button.AddComponent<Image>();
            levels.levelList[i] = button;
            levels.levelwiseStars[i] = new LevelSelection.Stars { name = button.name, totalStar = new[] { Obj("Star1", button), Obj("Star2", button), Obj("Star3", button) } };
        }
        levels.Mylevelarray = new[] { Obj("MyLevels", levels.LevelUIPanel) };
        levels.totalObjectivesList = new[] { Obj("Objective1", levels.gameObject, false), Obj("Objective2", levels.gameObject, false), Obj("Objective3", levels.gameObject, false) };
        levels.playBtn = Obj("PlayBtn", levels.gameObject, false);

        Loading loading = Add<Loading>("Loading", canvas, false);
        loading.ProgressBarPanel = Obj("ProgressBarPanel", loading.gameObject);
        loading.ProgressBarSlider = Add<Image>("ProgressBar", loading.ProgressBarPanel);
        loading.ProgressBarSlider.fillAmount = 0;
        loading.continueBtn = Obj("ContinueBtn", loading.gameObject, false);
        loading.levelNo = Label("LevelNo", loading.gameObject);

        OptionsUIController options = Add<OptionsUIController>("Options", canvas, false);
        options.btnOn_Img = new Sprite("On");
        options.btnOff_Img = new Sprite("Off");
        options.checkboxOn = new Sprite("CheckboxOn");
        options.checkboxOff = new Sprite("CheckboxOff");
        options.music_Img = Add<Image>("Music", options.gameObject);
        options.sound_Img = Add<Image>("Sound", options.gameObject);
        options.tilt_Img = Add<Image>("Tilt", options.gameObject);
        options.button_Img = Add<Image>("Buttons", options.gameObject);
        Add<QuitUIController>("Quit", canvas, false);

        // The garage sits at the root, not under the canvas. In both price arrays index 0 is free
        // and index 1 costs 500; these are the prices VehicleSelection compares with the player's
        // cash.
        VehicleSelection garage = Add<VehicleSelection>("Garage");
        garage.carsPanel = Obj("CarsPanel", garage.gameObject);
        garage.vehiclePrices = new[] { 0, 500 };
        garage.colorPrices = new[] { 0, 200 };
        Stickers stickers = Add<Stickers>("GarageCar", garage.gameObject);
        stickers.gameObject.AddComponent<CharacterRotation>();
        stickers.stickersList = new[] { Add<MeshRenderer>("StickerLeft", stickers.gameObject), Add<MeshRenderer>("StickerRight", stickers.gameObject) };
        stickers.matList = Materials("Flames", "Stripes", "Stars");
        GenericPopUp popUp = Add<GenericPopUp>("GaragePopUp", garage.gameObject, false);
        popUp.title = Label("Title", popUp.gameObject);
        popUp.msg = Label("Msg", popUp.gameObject);
        popUp.btnText = Label("BtnText", popUp.gameObject);
        popUp.backBtn = Obj("BackBtn", popUp.gameObject, false);

        // VehicleSelection opens this pop-up by activating it, so it starts inactive; it also
        // holds an inactive StorePopUp of its own.
        PurchasingPopUp purchase = Add<PurchasingPopUp>("PurchasingPopUp", canvas, false);
        purchase.title = Label("Title", purchase.gameObject);
        purchase.msg = Label("Msg", purchase.gameObject);
        purchase.noBtn = Obj("NoBtn", purchase.gameObject);
        purchase.yesBtn = Obj("YesBtn", purchase.gameObject);
        purchase.backBtn = Obj("BackBtn", purchase.gameObject);
        purchase.storeBtn = Obj("StoreBtn", purchase.gameObject);
        purchase.storePop = StorePanel("StorePopUp", canvas, false);
        garage.purchasingPopUp = purchase;

        // The menu's lucky-level panel has isLevelClearState false; GamePlay puts a second one,
        // with true, under the level-clear panel.
        LuckyLevels(canvas, false);
        ScreenFaderSB fader = Add<ScreenFaderSB>("ScreenFader", canvas);
        fader.FaderImage = fader.gameObject.AddComponent<Image>();
        // The fader starts black with alpha 0, fully transparent.
        fader.FaderImage.color = new Color(0, 0, 0, 0);
    }

    static Transform Spot(string name, Vector3 position, float turn)
    {
        Transform spot = Obj(name).transform;
        spot.localPosition = position;
        // Pitch is fixed at 15 degrees and turn gives the yaw, so LevelSpot gets (15, 60, 0).
        spot.localEulerAngles = new Vector3(15, turn, 0);
        return spot;
    }

    static TweenPosition ModeTween(string name, GameObject parent, int index)
    {
        TweenPosition tween = Add<TweenPosition>(name, parent);
        tween.from = new Vector3(0, -150 * index, 0);
        tween.to = new Vector3(-600, -150 * index, 0);
        tween.transform.localPosition = tween.from;
        tween.duration = 0.5f;
        tween.enabled = false;
        return tween;
    }

    static GameObject StorePanel(string name, GameObject parent, bool active)
    {
        Store store = Add<Store>(name, parent, active);
        store.tweenPos = store.gameObject.AddComponent<TweenPosition>();
        // The panel stays at local zero and to is left at zero, so a played tween moves it from
        // 800 below up to that spot.
        store.tweenPos.from = new Vector3(0, -800, 0);
        store.tweenPos.duration = 0.5f;
        store.goldPrices = new[] { Label("GoldPack1", store.gameObject), Label("GoldPack2", store.gameObject), Label("GoldPack3", store.gameObject) };
        return store.gameObject;
    }

    static void LuckyLevels(GameObject parent, bool levelClear)
    {
        GameStatePanel lucky = Add<GameStatePanel>("LuckyLevels", parent);
        lucky.isLevelClearState = levelClear;
        // Levels 1, 4 and 7 are lucky. The bonus button starts not interactable, and the hand and
        // the congratulations panel start hidden.
        lucky.luckyLevels = new[] { 1, 4, 7 };
        lucky.ref_BonusText = Label("BonusText", lucky.gameObject);
        lucky.ref_Bonus_btn = Add<Button>("BonusBtn", lucky.gameObject);
        lucky.ref_Bonus_btn.interactable = false;
        lucky.ref_HandPointing = Obj("Hand", lucky.gameObject, false);
        lucky.ref_Locker = Add<Image>("Locker", lucky.gameObject);
        lucky.ref_congratsPanel = Obj("Congrats", lucky.gameObject, false);
        lucky.ref_bonusMsg = Label("BonusMsg", lucky.ref_congratsPanel);
        lucky.ref_inventory = Add<Image>("Inventory", lucky.ref_congratsPanel);
        lucky.ref_inventorySprites = Sprites("Gold100", "Gold150", "Gold200");
    }

    static void GamePlay()
    {
        LevelManager manager = Add<LevelManager>("LevelManager");
        manager.CarMat = Materials("CarRed", "CarBlue");
        manager.CarsList = new[] { Car("Car1"), Car("Car2") };
        // Level receives n from 1 to 30, giving Level1 to Level30, all inactive root objects.
        manager.LevelList = Enumerable.Range(1, 30).Select(Level).ToArray();

        UIManager ui = Add<UIManager>("UIManager");
        ui.BtnsPanel = Obj("BtnsPanel", ui.gameObject);
        // Game over, level clear and pause start hidden under UIManager, and the store panel under
        // it is hidden too.
        ui.gameOverPanel = Add<GameOverUI>("GameOver", ui.gameObject, false).gameObject;
        LevelCompleteUI clear = Add<LevelCompleteUI>("LevelClear", ui.gameObject, false);
        clear.levelBonus_lbl = Label("LevelBonus", clear.gameObject);
        clear.starCollectBonus_lbl = Label("StarBonus", clear.gameObject);
        clear.ringBonus_lbl = Label("RingBonus", clear.gameObject);
        clear.Drift_label = Label("DriftBonus", clear.gameObject);
        clear.totalBonus_lbl = Label("TotalBonus", clear.gameObject);
        clear.doubleBonusBtn = Obj("DoubleBonusBtn", clear.gameObject);
        clear.scoreCounter_Clip = new AudioClip("ScoreCounter");
        LuckyLevels(clear.gameObject, true);
        ui.levelClearPanel = clear.gameObject;
        Add<BaseUI>("Pause", ui.gameObject, false);
        ui.storePanel = StorePanel("Store", ui.gameObject, false);

        Gate gate = Add<Gate>("Gate");
        gate.gameObject.AddComponent<Collider>();
        // Both doors are built at zero rotation and turn to a yaw of 90 and -90 over one second;
        // they stay disabled until played.
        gate.gate = new[] { Turn("DoorLeft", gate.gameObject, new Vector3(0, 90, 0), 1, false), Turn("DoorRight", gate.gameObject, new Vector3(0, -90, 0), 1, false) };

        CarColorChange traffic = Add<CarColorChange>("TrafficCar");
        traffic.tag = "TrafficVehicle";
        traffic.transform.localPosition = new Vector3(20, 0, 0);
        traffic.gameObject.AddComponent<Collider>();
        traffic.gameObject.AddComponent<TrafficController>();
        traffic.CarColorList = Materials("TrafficRed", "TrafficYellow", "TrafficWhite");
        traffic.bodyMesh = Add<MeshRenderer>("Body", traffic.gameObject);
        // Four wheel tweens turn to 360 degrees about x over ten seconds and are enabled from the
        // start, unlike the doors.
        traffic.tweenRotaionList = Enumerable.Range(1, 4).Select(i => Turn("Wheel" + i, traffic.gameObject, new Vector3(360, 0, 0), 10, true)).ToArray();
        traffic.DisableTime = 3;
    }

    static GameObject Car(string name)
    {
        // Cars are inactive roots tagged Player. Each wheel is tagged with its own name and has a
        // collider, and the Arrow child sits 2 above the car.
        GameObject car = Obj(name, null, false, "Player");
        car.AddComponent<Collider>();
        car.AddComponent<ArrowPointer>();
        foreach (string wheel in new[] { "Wheel_FL", "Wheel_FR", "Wheel_BL", "Wheel_BR" })
        {
            Obj(wheel, car, true, wheel).AddComponent<Collider>();
        }
        Obj("Arrow", car, true, "Arrow").transform.localPosition = new Vector3(0, 2, 0);
        return car;
    }

    static GameObject Level(int n)
    {
        Level level = Add<Level>("Level" + n, null, false);
        level.vehiclePos = Obj("StartSpot", level.gameObject).transform;
        // Positions follow n: Level3 starts at (3, 0, -20) facing a yaw of 90, and its parking is
        // at (3, 0, 20).
        level.vehiclePos.localPosition = new Vector3(n, 0, -20);
        level.vehiclePos.localEulerAngles = new Vector3(0, 90, 0);
        level.TimeText = Label("TimeText", level.gameObject);
        Parking parking = Add<Parking>("Parking", level.gameObject);
        parking.transform.localPosition = new Vector3(n, 0, 20);
        parking.gameObject.AddComponent<Collider>();
        parking.mat = Materials("ParkingIdle", "ParkingWheel", "ParkingAllWheels", "ParkingDone");
        parking.rend = parking.gameObject.AddComponent<MeshRenderer>();
        // Of the four parking materials, the first (idle) is the one applied at start.
        parking.rend.material = parking.mat[0];
        // The timer image sits under an inactive Timer object, is itself disabled and starts
        // empty.
        parking.timerImg = Add<Image>("TimerImg", Obj("Timer", parking.gameObject, false));
        parking.timerImg.enabled = false;
        parking.timerImg.fillAmount = 0;
        for (int i = 1; i <= 2; i++)
        {
            GameObject checkpoint = Obj("Checkpoint" + i, level.gameObject, true, "GreenPointer");
            checkpoint.AddComponent<Collider>();
            // Checkpoint i is at (n + 10i, 0, 10(i - 1)); in Level3, Checkpoint1 is at (13, 0, 0)
            // and Checkpoint2 at (23, 0, 10).
            checkpoint.transform.localPosition = new Vector3(n + 10 * i, 0, 10 * (i - 1));
        }
        return level.gameObject;
    }

    static TweenRotation Turn(string name, GameObject parent, Vector3 to, float duration, bool playing)
    {
        // from is never set, so every turn starts from zero rotation.
        TweenRotation tween = Add<TweenRotation>(name, parent);
        tween.to = to;
        tween.duration = duration;
        tween.enabled = playing;
        return tween;
    }
}
