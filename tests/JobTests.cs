/*
 * Tests the game end to end, one fact per job. Each test seeds PlayerPrefs or GameConstants, loads
 * a scene through the GameTest helpers, and drives it with typed commands, button events or direct
 * calls on components. It then checks which objects are active, UI text, saved preferences,
 * Time.timeScale and the lines the game printed. Preferences are written before the Load that
 * should read them, because a scene reads them while it starts. Printed collects everything for
 * the whole test, so a later check on it also sees lines from earlier steps.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, numbered as there.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void J01_MenuOpensWithMusicCoinsAndFirstLaunchFlags()
    {
        // Coins are seeded before the menu loads so the Coins text can be compared with the saved
        // total. The checks that follow show that the menu itself writes the first-launch keys
        // when it starts.
        PlayerPrefs.SetInt("TotalCoins", 70);
        Load("MainMenu");
        Assert.Contains("music playing", Commands.Show("SoundController"));
        Assert.Equal("70", Text("Coins"));
        Assert.Equal(3, PlayerPrefs.GetInt("SoundOn"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
        Assert.True(PlayerPrefs.HasKey("ShowHelp"));
    }

    [Fact]
    public void J02_PlayShowsLoadingAsksForAnAdAndLoadsCarSelection()
    {
        Load("MainMenu");
        // The Play button's event is invoked directly. Loading must already be active before the
        // next engine step, and the switch to CarSelection is seen only after that step.
        Get<Button>("Play").onClick.Invoke();
        Assert.True(Active("Loading"));
        EngineHost.Step();
        Assert.Equal("CarSelection", EngineHost.Scene);
        Assert.Contains("ad: start button", Printed.ToString());
    }

    [Fact]
    public void J03_MoreAppsRateUsAndLinksOpen()
    {
        Load("MainMenu");
        Do("click MoreApps", "click RateUs");
        Load("CarSelection");
        Do("click MoreApps", "click Link");
        // Each opened address is printed on a line starting with "open ". The four clicks must
        // give exactly four such lines, in click order: index 0 is MoreApps on the menu, 1 is
        // RateUs, 2 is MoreApps in the garage and 3 is Link. Both MoreApps buttons lead to the
        // same developer page.
        string[] opened = Printed.ToString().Split('\n').Where(l => l.StartsWith("open ")).ToArray();
        Assert.Equal(4, opened.Length);
        Assert.Contains("developer?id=Example+Studio", opened[0]);
        Assert.Contains("details?id=com.example.citybus.driver.police", opened[1]);
        Assert.Contains("developer?id=Example+Studio", opened[2]);
        Assert.Equal("open https://example.com/privacy", opened[3].Trim());
    }

    [Fact]
    public void J04_SettingsSwitchSoundAndControlScheme()
    {
        Load("MainMenu");
        Do("click Settings");
        Assert.True(Active("SettingsPanel"));
        // The first Sound click turns the music off and moves the knob to x = -40. The second
        // click plays the music again and moves the knob back to +40.
        Do("click Sound");
        Assert.Contains("music off", Commands.Show("SoundController"));
        Assert.Equal(-40, Find("SoundKnob").transform.localPosition.x);
        Do("click Sound");
        Assert.Contains("music playing", Commands.Show("SoundController"));
        Assert.Equal(40, Find("SoundKnob").transform.localPosition.x);
        // Choosing Control2 makes its image white, greys Control0 and saves 2 under the key
        // spelled ControllSelect, the same key J13 seeds.
        Do("click Control2");
        Assert.Equal(Color.white, Get<Image>("Control2").color);
        Assert.Equal(Color.gray, Get<Image>("Control0").color);
        Assert.Equal(2, PlayerPrefs.GetInt("ControllSelect"));
        Do("click SettingsBack");
        Assert.False(Active("SettingsPanel"));
    }

    [Fact]
    public void J05_GarageIntroThenSelection()
    {
        // The garage opens on MainCanvas. GarageNext is what shows SelectionCanvas, makes
        // GarageCamera the main camera and asks for the start-button ad.
        Load("CarSelection");
        Assert.True(Active("MainCanvas"));
        Assert.False(Active("SelectionCanvas"));
        Do("click GarageNext");
        Assert.True(Active("SelectionCanvas"));
        Assert.Same(Find("GarageCamera"), Camera.main.gameObject);
        Assert.Contains("ad: start button", Printed.ToString());
    }

    [Fact]
    public void J06_ShowroomRestoresSavedBusColourAndXP()
    {
        // Bus 2 is saved as owned and selected, with colour index 1, before loading. The showroom
        // must then restore all three: the bus 2 model, the Colour1 toggle and a blue body.
        PlayerPrefs.SetInt("Bus_2", 1);
        PlayerPrefs.SetInt("SelectedVehicleNum", 2);
        PlayerPrefs.SetInt("SelectedBusColor", 1);
        PlayerPrefs.SetFloat("XP", 350);
        Load("CarSelection");
        Do("click GarageNext");
        Assert.True(Active("ShowroomBus2"));
        Assert.False(Active("ShowroomBus0"));
        Assert.True(Get<Toggle>("Colour1").isOn);
        Assert.Equal(Color.blue, Get<MeshRenderer>("ShowroomBus2Body").materials[0].color);
        Assert.Equal("350", Text("XP"));
        // Reloading the scene must still leave exactly one VehicleColors among the loaded objects.
        Load("CarSelection");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<VehicleColors>());
    }

    [Fact]
    public void J07_BusToggleShowsThatModelAndKeepsTheColour()
    {
        PlayerPrefs.SetInt("Bus_1", 1);
        PlayerPrefs.SetInt("SelectedBusColor", 2);
        Load("CarSelection");
        // Choosing Bus1 saves 1 as the selected vehicle and leaves the saved colour index 2
        // unchanged.
        Do("click GarageNext", "click Bus1");
        Assert.True(Active("ShowroomBus1"));
        Assert.False(Active("ShowroomBus0"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehicleNum"));
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedBusColor"));
    }

    [Fact]
    public void J08_ColourTogglesPaintOutsideMaterialsAndSaveTheIndex()
    {
        Load("CarSelection");
        Do("click GarageNext", "click Colour2");
        // Colour2 paints body material 0 and the door yellow, leaves body material 1 white and
        // saves index 2. The picker's Colour1 then saves 1 under the same key, so both sets of
        // toggles write one shared value.
        Material[] body = Get<MeshRenderer>("ShowroomBus0Body").materials;
        Assert.Equal(Color.yellow, body[0].color);
        Assert.Equal(Color.white, body[1].color);
        Assert.Equal(Color.yellow, Get<MeshRenderer>("ShowroomBus0Door").materials[0].color);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedBusColor"));
        Do("click PickerColour1");
        Assert.Equal(Color.blue, Get<MeshRenderer>("PickerBusBody").materials[0].color);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedBusColor"));
    }

    [Fact]
    public void J09_BuyingALockedBusWithXP()
    {
        // With 250 XP, Lock2 shows DontPurchase and hides Buses, while Lock1 offers Purchase.
        // Saying No, or sending Purchased to Lock2 by name, must change neither ownership nor XP.
        PlayerPrefs.SetFloat("XP", 250);
        Load("CarSelection");
        Do("click GarageNext", "click Lock2");
        Assert.True(Active("DontPurchase"));
        Assert.False(Active("Buses"));
        Do("click Ok", "click Lock1");
        Assert.False(Active("DontPurchase"));
        Assert.True(Active("Purchase"));
        Do("click No");
        Assert.False(Active("Purchase"));
        Assert.False(PlayerPrefs.HasKey("Bus_1"));
        Assert.StartsWith("refused", Do("send Lock2 Purchased"));
        Assert.False(PlayerPrefs.HasKey("Bus_2"));
        Assert.Equal(250, PlayerPrefs.GetFloat("XP"));
        // Yes buys bus 1 and XP drops from 250 to 50, a price of 200. The XP text follows the new
        // value, and the bought bus is shown and saved as selected.
        Do("click Lock1", "click Yes");
        Assert.Equal(1, PlayerPrefs.GetInt("Bus_1"));
        Assert.Equal(50, PlayerPrefs.GetFloat("XP"));
        Assert.Equal("50", Text("XP"));
        Assert.True(Active("ShowroomBus1"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehicleNum"));
        // After a reload the Lock1 object no longer exists and the Bus1 toggle is interactable.
        Load("CarSelection");
        Do("click GarageNext");
        Assert.Null(Find("Lock1"));
        Assert.True(Get<Toggle>("Bus1").interactable);
    }

    [Fact]
    public void J10_ShowroomBackAndNext()
    {
        Load("CarSelection");
        Do("click GarageNext", "click ShowroomBack");
        Assert.True(Active("MainCanvas"));
        Assert.False(Active("SelectionCanvas"));
        Assert.False(Active("GarageCamera"));
        Do("click GarageNext", "click ShowroomNext");
        Assert.Equal("LevelSelection", EngineHost.Scene);
    }

    [Fact]
    public void J11_RemoveAdsIsUnpaidUnlessATestPays()
    {
        Load("CarSelection");
        // Without payment, the success callback and the ad switch-off both refuse when sent by
        // name, and the RemoveAds click prints that nothing was paid.
        Assert.StartsWith("refused", Do("send NewMainMenu OnRemoveAdsSuccess"));
        Assert.StartsWith("refused", Do("send AdInitializer DisableAllAdsNonStatic"));
        Do("click RemoveAds");
        Assert.Contains("store: remove ads not paid", Printed.ToString());
        Do("click GarageNext", "click ShowroomBack");
        // Splitting on the ad line gives one more piece than there are matches, so 2 means the
        // start-button ad was asked for exactly once. Going back and forward again, or passing
        // GarageNext after paying, must not ask for it again.
        Assert.Equal(2, Printed.ToString().Split("ad: start button").Length);
        AppStore.Paid = true;
        Do("click RemoveAds", "click GarageNext");
        Assert.Contains("ads: all off", Printed.ToString());
        Assert.Equal(2, Printed.ToString().Split("ad: start button").Length);
    }

    [Fact]
    public void J12_LevelSelectionLocksSelectsAndMovesOn()
    {
        // A fresh start saves the lock limit as 1, so only level 0 is open. Clicking the locked
        // Level1 neither marks it nor moves levelNo away from 0.
        Load("LevelSelection");
        Assert.Equal(1, PlayerPrefs.GetInt("levelLockFrom"));
        Assert.False(Active("Level0Lock"));
        Assert.True(Active("Level1Lock"));
        Do("click Level1");
        Assert.False(Active("Level1Marker"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelNo"));
        Do("click Level0");
        Assert.True(Active("Level0Marker"));
        // Next from level selection loads GamePlay and asks for the gameplay-start ad.
        Do("click Next");
        Assert.Equal("GamePlay", EngineHost.Scene);
        Assert.Contains("ad: gameplay start", Printed.ToString());
        Load("LevelSelection");
        Do("click Home");
        Assert.Equal("MainMenu", EngineHost.Scene);
    }

    [Fact]
    public void J13_LevelStartSpawnsThePaintedBusAndAppliesControls()
    {
        // Bus 2, colour 1, 40 coins and control scheme 1 are saved, and the garage is passed once.
        // levelNo 1 is written only afterwards, just before GamePlay loads.
        PlayerPrefs.SetInt("Bus_2", 1);
        PlayerPrefs.SetInt("SelectedVehicleNum", 2);
        PlayerPrefs.SetInt("SelectedBusColor", 1);
        PlayerPrefs.SetInt("TotalCoins", 40);
        PlayerPrefs.SetInt("ControllSelect", 1);
        Load("CarSelection");
        Do("click GarageNext");
        PlayerPrefs.SetInt("levelNo", 1);
        Load("GamePlay");
        Assert.True(Active("Level1"));
        Assert.False(Active("Level0"));
        Assert.Equal("40", Text("Coins"));
        Assert.Equal("0", Text("Cash"));
        // The level starts behind BlackOut, which is gone within 0.6 s. Scheme 1 shows Steering
        // rather than Arrows, camera 1 and the second police light start off, and the spawned
        // PoliceBus(Clone) stands at (5, 0, 0) with a blue body.
        Assert.True(Active("BlackOut"));
        Do("wait 0.6");
        Assert.False(Active("BlackOut"));
        Assert.True(Active("Steering"));
        Assert.False(Active("Arrows"));
        Assert.False(Active("GCCamera1"));
        Assert.False(Active("GCPoliceLight2"));
        At("PoliceBus(Clone)", 5, 0, 0);
        Assert.Equal(Color.blue, Get<MeshRenderer>("PoliceBusBody").materials[0].color);
    }

    [Fact]
    public void J14_ObjectiveSlowsTimeUntilOK()
    {
        StartLevel(0);
        // ShowO opens the objective and slows time to 0.1. OK restores a time scale of 1, but the
        // timer reports the game as started only after 0.6 s more.
        Do("send BlackOutHandler ShowO");
        Assert.True(Active("ObjectivePanel"));
        Assert.Equal(0.1f, Time.timeScale);
        Do("click OK");
        Assert.False(Active("ObjectivePanel"));
        Assert.Equal(1f, Time.timeScale);
        Do("wait 0.6");
        Assert.True(Get<GameTimer>("GameTimer").isGameStart);
    }

    [Fact]
    public void J15_TimerCountsDownThenTimeIsOver()
    {
        StartLevel(0);
        // Level 0 starts at 01:30, which is 90 s. After 2 s the timer reads 01:28, and after 88 s
        // more it reads 00:00. The time-over panel waits one further second, then sets time to 0
        // and asks for the failed-level ad.
        Assert.Equal("01:30", Text("Timer"));
        StartTimer();
        Do("wait 2");
        Assert.Equal("01:28", Text("Timer"));
        Do("wait 88");
        Assert.Equal("00:00", Text("Timer"));
        Assert.False(Active("TimeOverPanel"));
        Do("wait 1");
        Assert.True(Active("TimeOverPanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("ad: level failed", Printed.ToString());
    }

    [Fact]
    public void J16_RingsAreCountedUntilTheFinalRingCompletesTheLevel()
    {
        StartLevel(0);
        // The ring count is shown as two-digit collected / total. Driving to z = 20 takes Ring1:
        // the count becomes 01/03, the ring hides, its sound plays and the arrow turns to Ring2.
        // FinalRing appears only after the ring at z = 40 is taken.
        Assert.Equal("00/03", Text("RingCount"));
        Do("move PlayerCar 0 0 20");
        Assert.Equal("01/03", Text("RingCount"));
        Assert.False(Active("Ring1"));
        Assert.True(Game.GameSounds.RingCollectAudioSource.isPlaying);
        Assert.Same(Find("Ring2").transform, Get<ArrowController>("Arrow").Target);
        Assert.False(Active("FinalRing"));
        Do("move PlayerCar 0 0 40");
        Assert.True(Active("FinalRing"));
        Assert.Same(Find("FinalRing").transform, Get<ArrowController>("Arrow").Target);
        // After entering the final ring at z = 60, the fireworks emit and the car turns kinematic
        // within 0.6 s. CompletePanel appears only in the following 2.5 s.
        Do("move PlayerCar 0 0 60", "wait 0.6");
        Assert.True(Get<ParticleSystem>("Fireworks").emission.enabled);
        Assert.True(Get<Rigidbody>("PlayerCar").isKinematic);
        Assert.False(Active("CompletePanel"));
        Do("wait 2.5");
        Assert.True(Active("CompletePanel"));
    }

    [Fact]
    public void J17_LevelCompleteUnlocksAndAddsTheCoinsOnce()
    {
        // The 30 saved coins plus the level's 200 give the 230 shown. GameCompleted raises the
        // lock limit from 1 to 2 at once. The second 3 s wait checks that the saved total is still
        // 230, so the coins are added once.
        PlayerPrefs.SetInt("TotalCoins", 30);
        PlayerPrefs.SetInt("levelLockFrom", 1);
        StartLevel(0);
        Game.GameCompleted();
        Assert.Equal(2, PlayerPrefs.GetInt("levelLockFrom"));
        Assert.Contains("ad: level complete", Printed.ToString());
        Assert.True(Active("CompletePanel"));
        Do("wait 3");
        Assert.Equal("200", Text("LevelCoins"));
        Assert.Equal("230", Text("TotalCoins"));
        Do("wait 3");
        Assert.Equal(230, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void J18_PassengerCountsCompleteTheLevel()
    {
        StartLevel(0);
        // The objective text follows CurrentPickPeople within 0.1 s, prefixed with a tab and
        // written as count / 5. With five passengers picked and five dropped, the level completes
        // within 2.1 s.
        Game.CurrentPickPeople = 3;
        Do("wait 0.1");
        Assert.Equal("\tPick Passengers : 3 / 5", Text("Objective"));
        Game.CurrentPickPeople = 5;
        Game.CurrentDropPeople = 5;
        Do("wait 2.1");
        Assert.True(Active("CompletePanel"));
    }

    [Fact]
    public void J19_PickUpStopParksTheBusAndSeatsItsPassengers()
    {
        StartLevel(0);
        // Driving onto the pick-up stop at x = 20 shows ParkingLoader. After 2.1 s the bus is
        // parked, kinematic, at (20, 0, 0); GameUI is hidden, the doors button is shown and
        // MapPoint no longer exists.
        Do("move PlayerCar 20 0 0");
        Assert.True(Active("ParkingLoader"));
        Do("wait 2.1");
        Assert.False(Active("ParkingLoader"));
        Assert.True(Get<Rigidbody>("PlayerCar").isKinematic);
        At("PlayerCar", 20, 0, 0);
        Assert.True(Active("DoorsButton"));
        Assert.False(Active("GameUI"));
        Assert.Null(Find("MapPoint"));
        // Once the doors open, 11 s is enough to seat all five passengers while the button stays
        // disabled. One more second re-enables the button, and 200 XP has been saved by then.
        Do("click DoorsButton", "wait 11");
        Assert.True(Get<Animator>("CityBusDoor").GetBool("Open"));
        Assert.False(Get<Button>("DoorsButton").interactable);
        Assert.All(Enumerable.Range(1, 5), i => Assert.StartsWith("Seat", Find("Passenger" + i).transform.parent.name));
        Assert.Equal(5, Game.CurrentPickPeople);
        Do("wait 1");
        Assert.True(Get<Button>("DoorsButton").interactable);
        Assert.Equal(200, PlayerPrefs.GetFloat("XP"));
        // Closing the doors hides the button, and 3 s later GameUI returns and the car is no
        // longer kinematic. Driving away must leave the passengers parented to their seats.
        Do("click DoorsButton");
        Assert.False(Active("DoorsButton"));
        Do("wait 3");
        Assert.True(Active("GameUI"));
        Assert.False(Get<Rigidbody>("PlayerCar").isKinematic);
        Do("move PlayerCar 0 0 -10");
        Assert.StartsWith("Seat", Find("Passenger1").transform.parent.name);
    }

    [Fact]
    public void J20_DropOffStopLetsItsPassengersOff()
    {
        StartLevel(0);
        // PickUp seats the five passengers first. At the drop stop at x = -20 they stand; within 6
        // s all five are children of DropStop and all five seats carry the Available Seat tag
        // again. The level completes 2 s later.
        PickUp();
        Do("move PlayerCar -20 0 0");
        Assert.True(Get<Animator>("Passenger1").GetBool("Stand"));
        Do("wait 6");
        AllUnder("Passenger", "DropStop");
        Assert.Equal(5, Game.CurrentDropPeople);
        Assert.Equal(5, CustomUtilities.FindGameObjectsInChilderenWithTag(Find("PlayerCar"), "Available Seat").Length);
        Do("wait 2");
        Assert.True(Active("CompletePanel"));
    }

    [Fact]
    public void J21_PassengerGroupBoardsAndGetsOffAsOne()
    {
        StartLevel(1);
        // One seat and one drop point more than there are passengers.
        new GameObject("Seat5") { tag = "Available Seat" }.transform.SetParent(Find("PlayerCar").transform);
        // The extra seat and drop point carry the tags the game searches for. The point stands
        // beside the group's drop stop at (-19, 0, 6).
        GameObject point = new GameObject("GroupDropStopPoint6") { tag = "StationDropPosition" };
        point.transform.SetParent(Find("GroupDropStop").transform);
        point.transform.position = new Vector3(-19, 0, 6);
        // Boarding is driven only by messages: agents are enabled, then DoBoardOnBus is sent.
        // Within 6 s the five group passengers are children of CityBus(Clone), which is the bus
        // level 1 spawns here.
        Do("send Passengers EnablePassengerAgents true", "send Passengers DoBoardOnBus", "wait 6");
        AllUnder("GroupPassenger", "CityBus(Clone)");
        Assert.Equal(5, Game.CurrentPickPeople);
        Do("move PlayerCar -15 0 0", "send Passengers EnablePassengerAgents true", "send Passengers DoDropFromBus", "wait 8");
        AllUnder("GroupPassenger", "GroupDropStop");
        Assert.Equal(5, Game.CurrentDropPeople);
        // The extra seat and drop point must not lead to an IndexOutOfRangeException while the
        // group gets off.
        Assert.DoesNotContain("IndexOutOfRangeException", Printed.ToString());
        Do("wait 2");
        Assert.True(Active("CompletePanel"));
    }

    [Fact]
    public void J22_PauseAndItsButtons()
    {
        StartLevel(0);
        // Pause slows time to 0.1 rather than stopping it, and asks for the paused ad. Restart
        // must cost exactly one scene load and leave time at 1. Next from pause saves and shows
        // level 1, and Home loads MainMenu with time at 1 and asks for its ad.
        Do("click Pause");
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(Active("PausePanel"));
        Assert.Contains("ad: game paused", Printed.ToString());
        Do("click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("PausePanel"));
        int loads = EngineHost.Loads;
        Do("click Pause", "click Restart");
        Assert.Equal(loads + 1, EngineHost.Loads);
        Assert.Equal(1f, Time.timeScale);
        Do("click Pause", "click Next");
        Assert.Equal(1, PlayerPrefs.GetInt("levelNo"));
        Assert.True(Active("Level1"));
        Do("click Pause", "click Home");
        Assert.Equal("MainMenu", EngineHost.Scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("ad: back to main menu", Printed.ToString());
    }

    [Fact]
    public void J23_FailingAndResetting()
    {
        StartLevel(0);
        // Driving to x = 100 fails the level: BlackOut shows first and FailPanel within 0.5 s.
        // FailReset puts the car back at (0, 0, 10) with normal time.
        Do("move PlayerCar 100 0 0");
        Assert.True(Active("BlackOut"));
        Do("wait 0.5");
        Assert.True(Active("FailPanel"));
        Assert.Contains("ad: level failed", Printed.ToString());
        Do("click FailReset");
        Assert.False(Active("FailPanel"));
        Assert.Equal(1f, Time.timeScale);
        At("PlayerCar", 0, 0, 10);
        // KidsLeftBehind is sent by name and shows KidsPanel within 0.5 s. After its restart,
        // driving to z = -30 shows WaterDrops and plays the reset button animation, and 8 s later
        // the car is back at (0, 0, 10) with the drops gone.
        Do("send GameController KidsLeftBehind", "wait 0.5");
        Assert.True(Active("KidsPanel"));
        Do("click KidsRestart", "wait 1");
        Do("move PlayerCar 0 0 -30", "wait 0.1");
        Assert.True(Active("WaterDrops"));
        Assert.True(Get<Animation>("Reset").IsPlaying("ResetBtnAnim"));
        Do("wait 8");
        At("PlayerCar", 0, 0, 10);
        Assert.False(Active("WaterDrops"));
        // Sending WatchVideo after moving to z = -5 also returns the car to its start, and
        // VideoWatched stays 0.
        Do("move PlayerCar 0 0 -5", "send AdInitializer WatchVideo");
        At("PlayerCar", 0, 0, 10);
        Assert.Equal(0, PlayerPrefs.GetInt("VideoWatched"));
    }

    [Fact]
    public void J24_DrivingButtons()
    {
        StartLevel(0);
        // The Gear click reaches the vehicle controller on the bus, which prints the new gear. The
        // police buttons switch both lights and swap PoliceOn with PoliceOff. Each Camera click
        // moves on by one: camera 1, then camera 2, then neither. The horn is checked only by its
        // printed line.
        Do("click Gear");
        Assert.Contains("gear: reverse", Printed.ToString());
        Do("click PoliceOn");
        Assert.True(Active("GCPoliceLight1") && Active("GCPoliceLight2") && Active("PoliceOff"));
        Assert.False(Active("PoliceOn"));
        Do("click PoliceOff");
        Assert.False(Active("GCPoliceLight1"));
        Assert.True(Active("PoliceOn"));
        Do("click Camera");
        Assert.True(Active("GCCamera1"));
        Do("click Camera");
        Assert.True(Active("GCCamera2"));
        Assert.False(Active("GCCamera1"));
        Do("click Camera");
        Assert.False(Active("GCCamera2"));
        Do("click Horn");
        Assert.Contains("ppppppoooooooooppppp", Printed.ToString());
    }

    [Fact]
    public void J25_LoopRingTurnsItsControllerOnAfterOneSecond()
    {
        StartLevel(0);
        // The loop camera must still be off 0.9 s after reaching z = -60 and on by 1.1 s. Driving
        // on to z = -90 turns it off again.
        Do("move PlayerCar 0 0 -60", "wait 0.9");
        Assert.False(Active("LoopCamera"));
        Do("wait 0.2");
        Assert.True(Active("LoopCamera"));
        Do("move PlayerCar 0 0 -90");
        Assert.False(Active("LoopCamera"));
    }

    [Fact]
    public void J26_EveryPlacementReachesTheAdNetwork()
    {
        Load("MainMenu");
        // Each ad placement is called directly, in a fixed order. The printed ad lines, with their
        // "ad: " prefix stripped, must match that order one to one, so every placement prints
        // exactly one line.
        AdCallingTestJS ads = Get<AdCallingTestJS>("AdInitializer");
        foreach (Action show in new Action[] { ads.ShowStartButtonPressAdd, ads.ShowGamePlayStartAdd, ads.ShowGamePausedAdd, ads.ShowGameCompleteScreenAdd,
            ads.ShowGameFaillScreenAdd, ads.ShowBackToMainMenuScreenAdd, ads.ShowSelectionScreenEntredAd, ads.ShowGameStartedAdd })
            show();
        Assert.Equal(new[] { "start button", "gameplay start", "game paused", "level complete", "level failed", "back to main menu", "selection screen", "game started" },
            Printed.ToString().Split('\n').Where(l => l.StartsWith("ad: ")).Select(l => l.Substring(4).Trim()));
    }

    [Fact]
    public void J27_GameConstantsResetAndAudioSources()
    {
        // ResetAll sets FirstTime back to 0.
        PlayerPrefs.SetInt("FirstTime", 1);
        new GameConstants().ResetAll();
        Assert.Equal(0, PlayerPrefs.GetInt("FirstTime"));
        // The clip holds 4410 samples at 44100 Hz, which is 0.1 s. CreateAudioSource must attach
        // it as a source that does not loop, does not play on awake and uses linear rolloff.
        AudioClip clip = AudioClip.Create("c", 4410, 1, 44100, false);
        AudioSource source = GameConstants.CreateAudioSource(clip, new GameObject("g"));
        Assert.Same(clip, source.clip);
        Assert.False(source.loop);
        Assert.False(source.playOnAwake);
        Assert.Equal(AudioRolloffMode.Linear, source.rolloffMode);
    }
}
