/*
 * Builds each scene in code and registers it with EngineHost by name. Every builder first calls
 * Ads, then creates objects with the Obj, At, Label, Btn, Tog and Box helpers. It wires scripts by
 * assigning their public fields and adding button listeners, and sets named private fields through
 * EngineHost.Set. Order matters in places: a parent object must exist before its children, and a
 * child's creation order fixes its sibling index, which scripts read as child 0, 1 or 2. GamePlay
 * builds two levels and stores their roots, spawn points and timer lengths in arrays that share
 * the same level index.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The four scenes that the scripts load, built in code: only the objects and references that the
/// scripts use, as blank placeholders. Buttons carry the calls a scene's event bindings would.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names must match the ones Program and the scripts pass to EngineHost.Load,
        // starting with "MainMenu".
        EngineHost.Register("MainMenu", MainMenu);
        EngineHost.Register("CarSelection", CarSelection);
        EngineHost.Register("LevelSelection", LevelSelection);
        EngineHost.Register("GamePlay", GamePlay);
    }

    static void MainMenu()
    {
        Ads();
        SoundController sounds = Sounds();
        // The Sounds component sits on the SoundController's own object and keeps a reference back
        // to it.
        sounds.gameObject.AddComponent<Sounds>().GameSounds = sounds;
        GameObject canvas = Obj("Canvas");
        // The one Coins label is shared by CoinReset and MMController, so both update the same
        // text.
        Text coins = Label("Coins", canvas);
        canvas.AddComponent<CoinReset>().CoinsText = coins;
        MMController mm = Obj("MMController").AddComponent<MMController>();
        mm.GameSounds = sounds;
        mm.CoinsText = coins;
        mm.Loading = Obj("Loading", canvas);
        mm.Setting = Obj("SettingsPanel", canvas);
        // No GameController exists in the menu, so Settings gets null. The panel must already be
        // under the canvas, because Settings puts its Settings button on the panel's parent.
        Settings(mm.Setting, sounds, null);
        Btn("Play", canvas, mm.PlayClick);
        Btn("MoreApps", canvas, mm.MoreAppClick);
        Btn("RateUs", canvas, mm.RateUsClick);
    }

    static void CarSelection()
    {
        Ads();
        VehicleColors colors = Obj("VehicleColors").AddComponent<VehicleColors>();
        // availableColors is a private field, so it is set by name. Its three colours line up with
        // the three toggles ColourToggles makes.
        EngineHost.Set(colors, "availableColors", new[] { Color.red, Color.blue, Color.yellow });
        NewMainMenu garage = Obj("NewMainMenu").AddComponent<NewMainMenu>();
        garage.GarageCam = Obj("GarageCamera");
        garage.GarageCam.tag = "MainCamera";
        garage.GarageCam.AddComponent<Camera>();
        garage.mainMenuCanvas = Obj("MainCanvas");
        garage.selMenuCanvas = Obj("SelectionCanvas");
        Btn("GarageNext", garage.mainMenuCanvas, garage.Next);
        Btn("MoreApps", garage.mainMenuCanvas, garage.MoreApps_ZalteNex);
        Btn("Link", garage.mainMenuCanvas, () => garage.OpenLink("https://example.com/privacy"));
        // The button is made without a listener because its AppStore is added to the button's own
        // object afterwards. Only then can BuyRemoveAds be attached.
        Button removeAds = Btn("RemoveAds", garage.mainMenuCanvas);
        AppStore store = removeAds.gameObject.AddComponent<AppStore>();
        store.menu = garage;
        removeAds.onClick.AddListener(store.BuyRemoveAds);

        GameObject canvas = garage.selMenuCanvas;
        NewSelectionMenu menu = canvas.AddComponent<NewSelectionMenu>();
        menu.mainMenuCanvas = garage.mainMenuCanvas;
        menu.selMenuCanvas = canvas;
        menu.TotalScore = Label("XP", canvas);
        // Loading starts hidden, while the Buses list starts shown.
        menu.loadingScr = Obj("Loading", canvas, false);
        GameObject stage = Obj("Stage");
        menu.stagePosition = stage.transform;
        menu.buses = Obj("Buses", canvas);
        GameObject list = Obj("BusList", menu.buses);
        list.AddComponent<ContentHandler>();
        menu.busModels = new GameObject[3];
        menu.busSelectionBtns = new Toggle[3];
        // Index i ties a showroom model to its toggle, so busModels[1] goes with Bus1.
        for (int i = 0; i < 3; i++)
        {
            menu.busModels[i] = BusModel("ShowroomBus" + i, stage);
            menu.busSelectionBtns[i] = Tog("Bus" + i, list);
            // Bus 0 is always free. Buses 1 and 2 get a non-interactable toggle and a child Lock
            // button priced in XP, 200 and 1000. ContentHandler.Start undoes this for any bus
            // whose "Bus_" flag is saved as 1.
            if (i > 0)
            {
                menu.busSelectionBtns[i].interactable = false;
                Button lockBtn = Btn("Lock" + i, menu.busSelectionBtns[i].gameObject);
                lockBtn.gameObject.tag = "Lock";
                LockController lockCtrl = lockBtn.gameObject.AddComponent<LockController>();
                lockCtrl.busIndex = i;
                lockCtrl.price = i == 1 ? 200 : 1000;
                lockBtn.onClick.AddListener(lockCtrl.LockClicked);
            }
        }
        EngineHost.Set(menu, "color_btns", ColourToggles("Colour", canvas));
        // Purchase and DontPurchase start hidden; LockController.LockClicked shows one of them.
        menu.Purchase = Obj("Purchase", canvas, false);
        Btn("Yes", menu.Purchase, menu.YesClicked);
        Btn("No", menu.Purchase, menu.NoClicked);
        menu.DontPurchase = Obj("DontPurchase", canvas, false);
        Btn("Ok", menu.DontPurchase, menu.OkClicked);
        Btn("ShowroomNext", canvas, menu.Next);
        Btn("ShowroomBack", canvas, menu.Back);

        VehicleColorSelection picker = Obj("ColourPicker").AddComponent<VehicleColorSelection>();
        picker.busModel = BusModel("PickerBus", picker.gameObject);
        // The picker gets its own model and its own three toggles, set through its private _btns
        // field.
        EngineHost.Set(picker, "_btns", ColourToggles("PickerColour", picker.gameObject));
    }

    static void LevelSelection()
    {
        Ads();
        SelectionUI ui = Obj("SelectionUI").AddComponent<SelectionUI>();
        ui.GameSounds = Sounds();
        ui.CoinsText = Label("Coins", ui.gameObject);
        ui.Loading = Obj("Loading", ui.gameObject);
        ui.Levels = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Each lambda needs its own copy of the loop value. All closures capture the single
            // loop variable i, which ends at 2, so every button would then call LevelBPressed(2).
            int level = i;
            ui.Levels[i] = Btn("Level" + i, ui.gameObject, () => ui.LevelBPressed(level)).gameObject;
            // Child 0 marks the selected level, child 2 is the lock.
            Obj("Level" + i + "Marker", ui.Levels[i]);
            // Made between the marker and the lock, the label takes child index 1.
            Label("Level" + i + "Label", ui.Levels[i]).text = "Level " + (i + 1);
            Obj("Level" + i + "Lock", ui.Levels[i]);
        }
        Btn("Next", ui.gameObject, ui.NextClick);
        Btn("Home", ui.gameObject, ui.HomeClick);
    }

    static void GamePlay()
    {
        Ads();
        SoundController sounds = Sounds();
        GameObject canvas = Obj("Canvas");
        GameObject gameUI = Obj("GameUI", canvas);
        GameObject controllerObj = Obj("GameController");
        GameController gc = controllerObj.AddComponent<GameController>();
        // GameController and ControllerScript share one object, and several buttons below call
        // into each of them.
        ControllerScript cs = controllerObj.AddComponent<ControllerScript>();
        gc.GameSounds = sounds;
        gc.CoinsText = Label("Coins", gameUI);
        gc.CashText = Label("Cash", gameUI);
        gc.ObjectiveText = Label("Objective", gameUI);
        gc.blackOut = Obj("BlackOut", canvas);
        gc.policeOnLight = Btn("PoliceOn", gameUI, gc.PoliceLightClick).gameObject;
        // Both police buttons call the same method. Only the "on" button starts visible.
        gc.policeOffLight = Btn("PoliceOff", gameUI, gc.PoliceLightClick).gameObject;
        gc.policeOffLight.SetActive(false);
        Btn("Camera", gameUI, gc.CameraClick);
        Btn("Horn", gameUI, gc.HornClick);
        Btn("Gear", gameUI, cs.ToggleGear);
        Btn("Pause", gameUI, gc.PauseClick);
        gc.ArrowController = Obj("Arrows", gameUI);
        gc.StreeingController = Obj("Steering", gameUI);
        gc.TiltController = Obj("Tilt", gameUI);
        gc.DolarShowing = Obj("DollarShowing", canvas);
        gc.Setting = Obj("SettingsPanel", canvas);
        Settings(gc.Setting, sounds, gc);

        BlackOutHandler blackOut = Obj("BlackOutHandler").AddComponent<BlackOutHandler>();
        blackOut.Image = gc.blackOut;
        // The same hidden panel is assigned to BlackOutHandler.Objective and
        // GameController.ObjectiveDia in one chained assignment.
        blackOut.Objective = gc.ObjectiveDia = Obj("ObjectivePanel", canvas, false);
        gc.ObjectiveDia.AddComponent<DialogEnd>().dialogController = gc.ObjectiveDia;
        // The OK button gets two listeners, added in this order: okClick, then HideO.
        Btn("OK", gc.ObjectiveDia, gc.okClick, blackOut.HideO);
        gc.PauseController = Obj("PausePanel", canvas, false);
        Btn("Resume", gc.PauseController, gc.ResumeClick);
        Btn("Restart", gc.PauseController, gc.RestartClick);
        Btn("Next", gc.PauseController, gc.NextClick);
        Btn("Home", gc.PauseController, gc.HomeClick);
        gc.GameCompletedController = Obj("CompletePanel", canvas, false);
        coinController coins = gc.GameCompletedController.AddComponent<coinController>();
        coins.gameController = gc;
        coins.CoinsText = Label("TotalCoins", gc.GameCompletedController);
        coins.LevelCoinsText = Label("LevelCoins", gc.GameCompletedController);
        Btn("CompleteNext", gc.GameCompletedController, gc.NextClick);
        Btn("CompleteHome", gc.GameCompletedController, gc.HomeClick);
        gc.GameFailedController = Obj("FailPanel", canvas, false);
        Btn("FailReset", gc.GameFailedController, cs.ReSETClick);
        Btn("FailRestart", gc.GameFailedController, gc.RestartClick);
        gc.KidsLeftBehindPopup = Obj("KidsPanel", canvas, false);
        Btn("KidsRestart", gc.KidsLeftBehindPopup, gc.RestartClick);
        GameTimer timer = gc.gameTimerController = Obj("GameTimer").AddComponent<GameTimer>();
        // One length per level index: 90 for Level0 and 120 for Level1, matching the two entries
        // in gc.Levels.
        timer.LevelTime = new[] { 90, 120 };
        timer.DisplayTimeText = Label("Timer", gameUI);
        timer.TimeController = Obj("TimeOverPanel", canvas, false);
        Btn("TimeRestart", timer.TimeController, gc.RestartClick);
        Obj("ObjectiveController").AddComponent<ObjectiveController>();

        cs.ResetButton = Btn("Reset", gameUI, cs.ReSETClick).gameObject;
        cs.ResetButton.AddComponent<Animation>().AddClip("ResetBtnAnim", 1f);
        cs.waterDrops = Obj("WaterDrops", canvas);
        cs.LevelFailed = gc.GameFailedController;
        // Three bus prefabs, one per showroom bus. Each entry is whatever EngineHost.Prefab
        // returns for the built bus.
        cs.Cars = new[] { BusPrefab("CityBus"), BusPrefab("SchoolBus"), BusPrefab("PoliceBus") };
        GameObject mainCamera = Obj("MainCamera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        GameObject parkCamera = Obj("ParkCamera");
        parkCamera.AddComponent<Camera>();
        // The loader starts hidden. LoadingParking starts its two-second wait in OnEnable, so
        // activating it begins parking.
        LoadingParking loader = Obj("ParkingLoader", canvas, false).AddComponent<LoadingParking>();
        Button doors = Btn("DoorsButton", canvas);
        ArrowController arrow = Obj("Arrow").AddComponent<ArrowController>();
        arrow.gameController = gc;
        ParticleSystem fireworks = Obj("Fireworks").AddComponent<ParticleSystem>();
        Text ringCount = Label("RingCount", gameUI);

        // Level 0: rings ahead, a pick-up stop to the right, its drop-off stop to the left, water
        // behind, then the loop ring; the boundary lies far to the right.
        GameObject level0 = Obj("Level0");
        // Level 0 spawns at the origin, and the bus moves along z through the rings.
        Transform spawn0 = At("Spawn0", level0, 0, 0, 0).transform;
        // Rings at z 20, 40 and 60; the last one, at 60, becomes FinalRing.
        Rings(level0, "", ringCount, arrow, gc, cs, fireworks, 20, 40, 60);
        GameObject drop0 = Stop("DropStop", level0, -20);
        GameObject pick = At("PickStop", level0, 20, 0, 0);
        Box(pick, 6, 4, 6, true);
        At("ParkingImage", pick, 20, 3, 0);
        At("MapPoint", pick, 20, 10, 0).AddComponent<MapPoint>();
        PickStopController pickStop = pick.AddComponent<PickStopController>();
        pickStop.loadingParking = loader;
        pickStop.MainCamera = mainCamera;
        pickStop.ParkCamera = parkCamera;
        pickStop.GameUI = gameUI;
        pickStop.VehiclePosition = At("ParkSpot", pick, 20, 0, 0);
        pickStop.busDoorsBtn = doors;
        for (int i = 1; i <= 5; i++)
        {
            EngineHost.Set(Passenger("Passenger" + i, pick, 24, 2 * i - 6).AddComponent<PassengerController>(), "dropStop", drop0.GetComponent<DropStopController>());
        }
        WaterScript water = At("Water", level0, 0, 0, -30).AddComponent<WaterScript>();
        Box(water.gameObject, 10, 4, 10, true);
        water.controller = cs;
        water.resetButton = cs.ResetButton;
        BoundryLimitHandler boundary = At("Boundary", level0, 100, 0, 0).AddComponent<BoundryLimitHandler>();
        // The trigger is 400 units long along z, so it spans the whole course at x 100.
        Box(boundary.gameObject, 10, 20, 400, true);
        boundary.gController = gc;
        LoopRingCollision loop = At("LoopRing", level0, 0, 0, -60).AddComponent<LoopRingCollision>();
        Box(loop.gameObject, 8, 6, 4, true);
        // The loop camera object has no parent and starts hidden.
        loop.controller = Obj("LoopCamera", null, false);

        // Level 1: a passenger group to the right, its drop-off stop to the left, rings ahead.
        GameObject level1 = Obj("Level1");
        Transform spawn1 = At("Spawn1", level1, 5, 0, 0).transform;
        // With prefix "L1", the rings are named L1Ring1 at z 30 and L1FinalRing at z 60.
        Rings(level1, "L1", ringCount, arrow, gc, cs, fireworks, 30, 60);
        GameObject group = At("Passengers", level1, 15, 0, 0);
        for (int i = 1; i <= 5; i++)
        {
            // Group passengers are tagged "Passenger" and get no PassengerController.
            // PassengersController is added to the group only after all five exist.
            Passenger("GroupPassenger" + i, group, 16, 2 * i - 6).tag = "Passenger";
        }
        group.AddComponent<PassengersController>();
        Stop("GroupDropStop", level1, -15);

        // Level index 0 and 1 must line up across gc.Levels, cs.spawnPointSet and timer.LevelTime.
        gc.Levels = new[] { level0, level1 };
        cs.spawnPointSet = new[] { spawn0, spawn1 };
    }

    /// <summary>Created once and kept across loads: the ad scripts and the ad network stand-in.</summary>
    static void Ads()
    {
        // Find sees only active objects. The kept ad object stays active, so a later load returns
        // here instead of making a second copy.
        if (GameObject.Find("AdInitializer") != null)
            return;
        GameObject ads = Obj("AdInitializer");
        ads.AddComponent<AdInitializerJS>();
        ads.AddComponent<AdCallingTestJS>();
        ads.AddComponent<AdNetwork>();
        Object.DontDestroyOnLoad(ads);
    }

    static void Settings(GameObject panel, SoundController sounds, GameController gc)
    {
        SettingHandler settings = Obj("SettingHandler").AddComponent<SettingHandler>();
        settings.Setting = panel;
        settings.GameSounds = sounds;
        settings.gameController = gc;
        settings.soundImage = Obj("SoundKnob", panel).transform;
        // Each control button passes its own fixed index, 0 to 2, to ControllSelect.
        settings.C0 = Btn("Control0", panel, () => settings.ControllSelect(0)).transform;
        settings.C1 = Btn("Control1", panel, () => settings.ControllSelect(1)).transform;
        settings.C2 = Btn("Control2", panel, () => settings.ControllSelect(2)).transform;
        Btn("Sound", panel, settings.SoundClick);
        Btn("SettingsBack", panel, settings.BackClick);
        Btn("Settings", panel.transform.parent.gameObject, settings.SettingClick);
    }

    static SoundController Sounds()
    {
        SoundController sounds = Obj("SoundController").AddComponent<SoundController>();
        // All clips are mono at 44100 Hz, so the length follows from the sample count. 8820
        // samples give 0.2 s, 44100*60 give 60 s, 22050 give 0.5 s and 4410 give 0.1 s.
        sounds.ButtonAudioClip = AudioClip.Create("button", 8820, 1, 44100, false);
        sounds.BackGAudioClip = AudioClip.Create("music", 44100 * 60, 1, 44100, false);
        sounds.RingCollectAudioClip = AudioClip.Create("ring", 22050, 1, 44100, false);
        sounds.CoinsCounterAudioClip = AudioClip.Create("coin", 4410, 1, 44100, false);
        return sounds;
    }

    static GameObject[] ColourToggles(string prefix, GameObject parent)
    {
        return new[] { Tog(prefix + "0", parent).gameObject, Tog(prefix + "1", parent).gameObject, Tog(prefix + "2", parent).gameObject };
    }

    /// <summary>A body tagged BusBody and a door tagged VehicleDoor, each with an "outside" material.</summary>
    static GameObject BusModel(string name, GameObject parent)
    {
        GameObject bus = Obj(name, parent);
        GameObject body = Obj(name + "Body", bus);
        body.tag = "BusBody";
        // Slot 0 holds the "outside" material, which is the slot Show reports.
        body.AddComponent<MeshRenderer>().materials = new[] { new Material("bus_outside"), new Material("bus_glass") };
        GameObject door = Obj(name + "Door", bus);
        door.tag = "VehicleDoor";
        door.AddComponent<MeshRenderer>().materials = new[] { new Material("door_outside") };
        door.AddComponent<Animator>();
        return bus;
    }

    static GameObject BusPrefab(string name)
    {
        // With a null parent, the bus is a root object. The PlayerCar tag lets DropStopController
        // find it with FindGameObjectWithTag.
        GameObject bus = BusModel(name, null);
        bus.tag = "PlayerCar";
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<VehicleController>();
        for (int i = 0; i < 5; i++)
        {
            // Seats alternate sides and step along z. Seat 0 is at (-0.5, 1, -2), seat 1 at (0.5,
            // 1, -1), and so on up to seat 4 at (-0.5, 1, 2).
            At("Seat" + i, bus, i % 2 == 0 ? -0.5f : 0.5f, 1, i - 2).tag = "Available Seat";
        }
        GameObject colider = Obj("BusColider", bus);
        // DropStopController reacts only to a collider tagged PlayerColider. Neither this collider
        // nor the Player one is a trigger.
        colider.tag = "PlayerColider";
        Box(colider, 3, 3, 8, false);
        GameObject player = Obj("BusPlayer", bus);
        player.tag = "Player";
        Box(player, 3, 3, 8, false);
        Obj("GCCamera1", bus).AddComponent<Camera>();
        Obj("GCCamera2", bus).AddComponent<Camera>();
        Obj("GCPoliceLight1", bus);
        Obj("GCPoliceLight2", bus);
        return EngineHost.Prefab(bus);
    }

    static void Rings(GameObject level, string prefix, Text count, ArrowController arrow, GameController gc, ControllerScript cs, ParticleSystem fireworks, params float[] zs)
    {
        // LevelInfo lives on the level root. RingsArr keeps the rings in the order given in zs.
        LevelInfo info = level.AddComponent<LevelInfo>();
        info.targetText = count;
        info.RingsArr = new GameObject[zs.Length];
        for (int i = 0; i < zs.Length; i++)
        {
            bool final = i == zs.Length - 1;
            // For zs 20, 40, 60 and no prefix, the names are Ring1, Ring2 and FinalRing.
            GameObject ring = At(prefix + (final ? "FinalRing" : "Ring" + (i + 1)), level, 0, 0, zs[i]);
            ring.tag = final ? "FinalRing" : "Ring";
            Box(ring, 8, 6, 2, true);
            // Child 0 is where a reset puts the bus, short of the ring.
            At(ring.name + "Respawn", ring, 0, 0, zs[i] - 10);
            RingCollisions rc = ring.AddComponent<RingCollisions>();
            rc.levelDetails = info;
            rc.ArrowController = arrow.gameObject;
            rc.controller = gc;
            rc.CarController = cs;
            rc.FireWorks = fireworks;
            info.RingsArr[i] = ring;
        }
    }

    static GameObject Stop(string name, GameObject level, float x)
    {
        GameObject stop = At(name, level, x, 0, 0);
        Box(stop, 6, 4, 6, true);
        stop.AddComponent<DropStopController>();
        for (int i = 1; i <= 5; i++)
        {
            // For a stop at x -20, the five drop points sit at x -24, at z -4 to 4.
            At(name + "Point" + i, stop, x - 4, 0, 2 * i - 6).tag = "StationDropPosition";
        }
        return stop;
    }

    static GameObject Passenger(string name, GameObject parent, float x, float z)
    {
        GameObject passenger = At(name, parent, x, 0, z);
        passenger.AddComponent<NavMeshAgent>();
        passenger.AddComponent<Animator>();
        passenger.AddComponent<PassengerMove>();
        return passenger;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The object is parented before it is deactivated. With active false, the object stays
        // hidden even under an active parent.
        if (parent != null)
            go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static GameObject At(string name, GameObject parent, float x, float y, float z)
    {
        GameObject go = Obj(name, parent);
        // This sets world position, not local position, so callers pass absolute coordinates even
        // for children.
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static Text Label(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// Listeners are added in the order given. A call with none yields a bare button that the
    /// caller wires up later.
    /// </summary>
    static Button Btn(string name, GameObject parent, params UnityAction[] calls)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        foreach (UnityAction call in calls)
            button.onClick.AddListener(call);
        return button;
    }

    static Toggle Tog(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        return go.AddComponent<Toggle>();
    }

    static void Box(GameObject go, float x, float y, float z, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        // Triggers are used for stops, rings, water, the boundary and the loop ring. The bus's own
        // boxes are solid.
        box.isTrigger = trigger;
    }
}
