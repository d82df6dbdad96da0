/*
 * Runs xUnit tests against Unity scenes through the GameTest base class, checking the edge cases
 * that the game's rules depend on. Each test either seeds PlayerPrefs and loads a scene or starts
 * level 0. It then drives the game with Do command strings ("move", "click", "send", "wait") or
 * with direct component calls, and asserts on object activity, positions, text and saved prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void RingCountIsUnpaddedAboveNine()
    {
        LevelInfo info = new GameObject("info").AddComponent<LevelInfo>();
        info.targetText = new GameObject("text").AddComponent<Text>();
        // Twelve targets with the counter starting at one should render as "1/12", with no leading
        // zero on either number.
        info.totalTargetCount = 12;
        info.ResetText();
        Assert.Equal("1/12", info.targetText.text);
    }

    [Fact]
    public void ArrowFallsBackToTheFinalRingAndResetToTheRingBeforeIt()
    {
        StartLevel(0);
        // The car passes z 20 and then z 40 before the final ring is disabled, so Reset is
        // expected to land between them, at z 30.
        Do("move PlayerCar 0 0 20", "move PlayerCar 0 0 40");
        Find("FinalRing").SetActive(false);
        Get<RingCollisions>("Ring1").CheckArrowPointer();
        Assert.Same(Find("FinalRing").transform, Get<ArrowController>("Arrow").Target);
        Find("FinalRing").SetActive(true);
        Do("click Reset");
        At("PlayerCar", 0, 0, 30);
    }

    [Fact]
    public void LevelUnlockIsCappedAndNextIsClamped()
    {
        // With levelLockFrom at 2, Level1Lock must already be hidden, and completing level 1 must
        // not raise the value past 2.
        PlayerPrefs.SetInt("levelLockFrom", 2);
        Load("LevelSelection");
        Assert.False(Active("Level1Lock"));
        PlayerPrefs.SetInt("levelNo", 1);
        Load("GamePlay");
        Game.GameCompleted();
        Assert.Equal(2, PlayerPrefs.GetInt("levelLockFrom"));
        Do("click CompleteNext");
        // Next from level 1 must leave levelNo at 1 instead of advancing it.
        Assert.Equal(1, PlayerPrefs.GetInt("levelNo"));
    }

    [Fact]
    public void CoinCounterStepsShrinkWithTheGap()
    {
        StartLevel(0);
        coinController coins = Get<coinController>("CompletePanel");
        Text label = new GameObject("label").AddComponent<Text>();
        // Each row pairs a coin gap with the first value the counter should show: 1500 shows 1000,
        // 250 shows 100, 50 shows 10 and 5 shows 1.
        int[,] steps = { { 1500, 1000 }, { 250, 100 }, { 50, 10 }, { 5, 1 } };
        for (int i = 0; i < steps.GetLength(0); i++)
        {
            coins.SetLevelTextWithCounter(label, steps[i, 0], 0);
            Assert.Equal(steps[i, 1].ToString(), label.text);
        }
    }

    [Fact]
    public void CountdownShowsMinutesAndSeconds()
    {
        StartLevel(0);
        // 125 seconds splits into 2 minutes and 5 seconds, each padded to two digits.
        Get<GameTimer>("GameTimer").Reset(125);
        Assert.Equal("02:05", Text("Timer"));
    }

    [Fact]
    public void SoundOffIsKeptAtTheMenu()
    {
        // A stored value of 2 is expected to read as sound off, which leaves the knob at x -40 and
        // keeps button clicks silent.
        PlayerPrefs.SetInt("SoundOn", 2);
        Load("MainMenu");
        Assert.Contains("music off", Commands.Show("SoundController"));
        Assert.Equal(-40, Find("SoundKnob").transform.localPosition.x);
        Do("click Settings", "click Control0");
        Assert.False(Get<SoundController>("SoundController").ButtonAudioSource.isPlaying);
    }

    [Fact]
    public void ALockedSavedBusAndANegativeColourFallBackToTheFirst()
    {
        // Index 2 is a locked bus and -1 is not a valid colour, so both are expected to fall back
        // to bus 0 and colour 0, which is red.
        PlayerPrefs.SetInt("SelectedVehicleNum", 2);
        PlayerPrefs.SetInt("SelectedBusColor", -1);
        Load("CarSelection");
        Do("click GarageNext");
        Assert.True(Active("ShowroomBus0"));
        Assert.False(Active("ShowroomBus2"));
        Assert.True(Get<Toggle>("Colour0").isOn);
        Assert.Equal(Color.red, Get<MeshRenderer>("ShowroomBus0Body").materials[0].color);
    }

    [Fact]
    public void ControlSchemesSwitchInGamePlay()
    {
        StartLevel(0);
        Do("click Settings", "click Control2");
        Assert.True(Active("Tilt"));
        Assert.False(Active("Arrows") || Active("Steering"));
        Do("click Control0");
        Assert.True(Active("Arrows"));
        Assert.False(Active("Tilt"));
        // An unknown scheme number is still saved, but it only greys Control0, and the arrow
        // controls stay visible.
        Get<SettingHandler>("SettingHandler").ControllSelect(5);
        Assert.Equal(5, PlayerPrefs.GetInt("ControllSelect"));
        Assert.Equal(Color.gray, Get<Image>("Control0").color);
        Assert.True(Active("Arrows"));
    }

    [Fact]
    public void StopRefreshCancelsTheWaterReset()
    {
        StartLevel(0);
        // The car is moved on before StopRefresh, and the 7-second wait gives any pending reset
        // time to run, so it must still be at z -50 afterwards.
        Do("move PlayerCar 0 0 -30", "wait 2", "move PlayerCar 0 0 -50", "send GameController StopRefresh", "wait 7");
        At("PlayerCar", 0, 0, -50);
        Assert.False(Active("WaterDrops"));
    }

    [Fact]
    public void ABriefPassThroughTheLoopRingNeverShowsItsController()
    {
        StartLevel(0);
        // The car sits in the loop zone for only half a second before moving to z -90, which is
        // too short for the loop camera to appear.
        Do("move PlayerCar 0 0 -60", "wait 0.5", "move PlayerCar 0 0 -90", "wait 1");
        Assert.False(Active("LoopCamera"));
    }

    [Fact]
    public void FreeModeShowsNoObjective()
    {
        // In free mode the objective call must neither open the panel nor slow time.
        PlayerPrefs.SetInt("FreeMode", 1);
        StartLevel(0);
        Do("send BlackOutHandler ShowO");
        Assert.False(Active("ObjectivePanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ObjectiveDialogClosesItselfAndDialogEndHidesIt()
    {
        StartLevel(0);
        // The objective slows time to a tenth, so the half second takes five.
        Do("send BlackOutHandler ShowO", "send GameController DialogApearing", "wait 4.8");
        Assert.True(Active("ObjectivePanel"));
        Do("wait 0.4");
        Assert.False(Active("ObjectivePanel"));
        Do("send BlackOutHandler ShowO", "send ObjectivePanel Hide");
        Assert.False(Active("ObjectivePanel"));
    }

    [Fact]
    public void DropStopIgnoresPassengersStillWaiting()
    {
        StartLevel(0);
        // After 3 seconds at x -20, a passenger who is still waiting stays parented to PickStop
        // and has not started standing.
        Do("move PlayerCar -20 0 0", "wait 3");
        Assert.Equal("PickStop", Find("Passenger1").transform.parent.name);
        Assert.False(Get<Animator>("Passenger1").GetBool("Stand"));
    }
}
