/*
 * Checks a level's driving, signals, speed limit, horn, station, tutorials and ads. Each test
 * builds a level through the base class and then reaches it only through Host's commands, waits
 * and presses. Host.Wait(s) runs s times 30 frames and each command or press runs one more, so
 * expected values are counted in frames. The positions given to DriveTo and StopAt are chosen
 * against the boxes Host.Level builds: next triggers at 250 and 280, the signal at 320, the person
 * at 370 and the station at 420.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void TheThrottleSetsASpeedThatEasesTowardItAlongThePath()
    {
        MoveOnPathScript move = Level().GetComponent<MoveOnPathScript>();
        Host.Command("throttle 5");
        // One frame after throttle 5 the speed is 0.03, and 30 frames later it is 0.93: a rise of
        // 0.03 a frame toward the target of 5.
        Assert.Equal(0.03f, move.slider.value, 4);
        Host.Wait(1);
        Assert.Equal(0.93f, move.slider.value, 4);
        // At the default screen height of 720 the throttle handle is 13 high; at 480 it is 9.
        Assert.Equal(13, move.slider1handle.GetComponent<RectTransform>().sizeDelta.y);
        DriveTo(92, 5);
        Assert.Equal(1, move.currentwaypointId);
        Assert.Equal(0, Train.position.y);
    }

    [Fact]
    public void AfterTheLastWaypointTheTrainHeadsForTheFirst()
    {
        MoveOnPathScript move = Level().GetComponent<MoveOnPathScript>();
        // Index 7 is the last of the eight waypoints, and one frame of driving wraps it to 0.
        move.currentwaypointId = move.pathtofollow.path_Objs.Count - 1;
        Host.Command("throttle 5");
        Assert.Equal(0, move.currentwaypointId);
    }

    [Fact]
    public void ASmallerScreenGetsAShorterThrottleHandle()
    {
        MoveOnPathScript move = Level(screenHeight: 480).GetComponent<MoveOnPathScript>();
        Assert.Equal(9, move.slider1handle.GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void TheBrakeBringsSpeedAndThrottleDownToZero()
    {
        MoveOnPathScript move = Level().GetComponent<MoveOnPathScript>();
        Host.Command("throttle 5");
        Host.Wait(2);
        float speed = move.slider.value;
        Host.Press("BreakBtn");
        // A single press lowers the speed by 0.1 at once and sets the throttle equal to the speed.
        Assert.Equal(speed - 0.1f, move.slider.value, 4);
        Assert.Equal(move.slider.value, move.slider1.value);
        Assert.True(Find<AudioSource>("BrakeSound").isPlaying);
        // Within one second, 30 frames, both sliders reach 0 and the looping brake sound stops.
        Host.Wait(1);
        Assert.Equal(0, move.slider.value);
        Assert.Equal(0, move.slider1.value);
        Assert.False(Find<AudioSource>("BrakeSound").isPlaying);
    }

    [Fact]
    public void TheSpeedometerShowsDistanceTimesSpeedAndTheEngineSoundsAboveOne()
    {
        Level();
        Host.Command("throttle 5");
        Host.Wait(6);
        Assert.Equal("15", Text("SpeedText"));
        Assert.True(Find<AudioSource>("EngineSound").isPlaying);
        // Dropping to throttle 1 settles the display at 1 and silences the engine, which played at
        // 15.
        Host.Command("throttle 1");
        Host.Wait(5);
        Assert.Equal("1", Text("SpeedText"));
        Assert.False(Find<AudioSource>("EngineSound").isPlaying);
    }

    [Fact]
    public void TheLevelTableStepsOnAtEachNextTriggerAndGreenSignal()
    {
        Level();
        Assert.Equal("1/10", Text("LevelText"));
        Assert.Equal("One Station", Text("ScreanText"));
        Assert.Equal("20", Text("SpeedLimitText"));
        // At x 252 the train overlaps the first next trigger, whose range for the train's centre
        // is 247 to 253.
        DriveTo(252, 5);
        Assert.Equal("open signal", Text("ScreanText"));
        Assert.Equal("50", Text("SpeedLimitText"));
        // 282 lies in the second trigger's range of 277 to 283.
        DriveTo(282, 5);
        Assert.Equal("Stop at Station", Text("ScreanText"));
        StopAt(308, 5);
        Host.Wait(2);
        Assert.Equal("Completed", Text("ScreanText"));
        Assert.Equal("20", Text("SpeedLimitText"));
    }

    [Fact]
    public void FiveSecondsOverTheLimitEndTheRunAndRestartTheLevel()
    {
        PlayerController player = Level();
        Host.Command("throttle 7");
        // After 7 s at throttle 7 the warning shows in red. The game over banner is still hidden
        // at 11 s and shown by 12 s.
        Host.Wait(7);
        Assert.Equal("OverSpeed", Text("ScreanText"));
        Assert.Equal(Color.red, Find<Text>("ScreanText").color);
        Assert.Equal(Color.red, Find<Text>("SpeedText").color);
        Host.Wait(4);
        Assert.False(player.GOobj.activeSelf);
        Host.Wait(1);
        EndsAndRestarts(player, "OverSpeed");
        // The rebuilt level puts the new train back at x 0.
        Assert.Equal(0, Train.position.x);
    }

    // The run ends with its reason shown over the game over banner, and the level starts again.
    static void EndsAndRestarts(PlayerController player, string reason)
    {
        Assert.Equal(reason, Text("ScreanText"));
        Assert.True(player.GOobj.activeSelf);
        // By 2.1 s later the level has been rebuilt, so Find returns a different PlayerController
        // on a new Train.
        Host.Wait(2.1f);
        Assert.NotSame(player, Find<PlayerController>("Train"));
    }

    [Fact]
    public void DroppingUnderTheLimitStartsTheFiveSecondsAgain()
    {
        PlayerController player = Level();
        Host.Command("throttle 7");
        Host.Wait(10);
        // Braking after 10 s above the limit, then 2.5 s of slowing, clears the warning and the
        // speed text's red.
        Host.Press("BreakBtn");
        Host.Wait(2.5f);
        Assert.Equal("One Station", Text("ScreanText"));
        Assert.Equal(Color.black, Find<Text>("SpeedText").color);
        Host.Command("throttle 7");
        // A fresh 10 s above the limit shows the warning again, yet the banner stays hidden, so
        // the count started over rather than resuming.
        Host.Wait(10);
        Assert.Equal("OverSpeed", Text("ScreanText"));
        Assert.False(player.GOobj.activeSelf);
    }

    [Fact]
    public void ARedSignalTurnsYellowThenGreenWhileTheTrainWaits()
    {
        PlayerController player = Level();
        DriveTo(308, 5);
        Host.Press("BreakBtn");
        // Red is still lit after 2.4 s and gives way to yellow by 2.6 s. Green follows within one
        // more second, while count goes from 2 to 3.
        Host.Wait(2.4f);
        Assert.NotNull(GameObject.Find("signal Red"));
        Host.Wait(0.2f);
        Assert.NotNull(GameObject.Find("signal Yellow"));
        Assert.Null(GameObject.Find("signal Red"));
        Assert.Equal(2, player.count);
        Host.Wait(1);
        Assert.NotNull(GameObject.Find("signal Green"));
        Assert.Equal(3, player.count);
    }

    [Fact]
    public void LeavingASignalBeforeItTurnsGreenLeavesTheStep()
    {
        PlayerController player = Level();
        DriveTo(340, 4);
        Host.Wait(2);
        Assert.NotNull(GameObject.Find("signal Yellow"));
        // Leaving before green keeps count at 2 and does not end the run.
        Assert.Equal(2, player.count);
        Assert.False(player.GOobj.activeSelf);
    }

    [Fact]
    public void PassingASignalStillRedIsMissedAndRestartsTheLevel()
    {
        PlayerController player = Level();
        // 334 is just past the signal's range of 308 to 332, so the train leaves it while it is
        // still red.
        DriveTo(334, 5);
        EndsAndRestarts(player, "Missed");
    }

    [Fact]
    public void TheHornOverThePersonSparesHim()
    {
        PlayerController player = Level();
        // The horn sounds at 362, before the train reaches the person's range of 366 to 374; 380
        // is past that range.
        DriveTo(362, 4);
        Host.Press("HornBtn");
        DriveTo(380, 4);
        Assert.Equal("ManOnTrack", Find<Animator>("Man").state);
        Assert.NotNull(GameObject.Find("Spared"));
        Assert.False(player.GOobj.activeSelf);
    }

    [Fact]
    public void DrivingOverThePersonWithoutTheHornEndsTheRun()
    {
        PlayerController player = Level();
        // Driving to 375 takes the train through 366 to 374 without the horn.
        DriveTo(375, 4);
        EndsAndRestarts(player, "Drove Over Human");
    }

    // Passes the signal while it is yellow, sounds the horn at the person and rests at the end
    // station until its light is on.
    static void RestAtTheEndStation()
    {
        DriveTo(362, 4);
        Host.Press("HornBtn");
        // 410 is inside the station's range of 408 to 432.
        StopAt(410, 4);
        Host.Wait(1.6f);
    }

    [Fact]
    public void RestingAtTheLitEndStationOpensTheNextLevel()
    {
        PlayerController player = Level();
        RestAtTheEndStation();
        Assert.True(player.GCobj.activeSelf);
        Assert.Equal(0, player.slider.value);
        // The banner goes after 2.1 s and one interstitial is shown. By 1.1 s more, the next level
        // at build index 3 is loaded and saved as CurrentLevel.
        Host.Wait(2.1f);
        Assert.False(player.GCobj.activeSelf);
        Assert.Equal(1, InterstitialAd.shown);
        Host.Wait(1.1f);
        Assert.Equal(3, Scene);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void CompletingLevelTenGoesBackToTheMenuAndLevelOne()
    {
        // The expected values show the level text as CurrentLevel minus one, so 11 reads 10/10.
        PlayerPrefs.SetInt("CurrentLevel", 11);
        Level();
        Assert.Equal("10/10", Text("LevelText"));
        RestAtTheEndStation();
        Host.Wait(3.2f);
        // After the last level the menu at index 1 loads, and CurrentLevel goes back to 2, the
        // build index of the first level.
        Assert.Equal(1, Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void EachTutorialShowsUntilItsCloseButtonStoresItsFlag()
    {
        PlayerController player = Level(tutorials: true);
        Assert.True(player.instructionsPanel.activeSelf);
        // The first tutorial mutes sound but leaves time running.
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);
        Host.Press("instructionsClose");
        Assert.Equal(1, AudioListener.volume);
        DriveTo(252, 4);
        Assert.True(player.instructionsSignalPanel.activeSelf);
        Assert.Equal(0, AudioListener.volume);
        float held = Train.position.x;
        // While the signal tutorial shows, a full second passes without the train moving.
        Host.Wait(1);
        Assert.Equal(held, Train.position.x);
        Host.Press("instructionsSignalClose");
        Assert.Equal(1, Time.timeScale);
        DriveTo(282, 4);
        Assert.True(player.instructionsStopPanel.activeSelf);
        Assert.False(player.instructionsSignalPanel.activeSelf);
        Host.Press("instructionsStopClose");
        DriveTo(380, 4);
        Assert.True(player.instructionsHornPanel.activeSelf);
        Host.Press("instructionsHornClose");
        Assert.Equal(1, Time.timeScale);

        // On a rebuild the first tutorial stays hidden, because its close button stored its flag.
        player = Level(tutorials: true);
        Assert.False(player.instructionsPanel.activeSelf);
    }

    [Fact]
    public void HomeAndEscapeGoBackToTheMenu()
    {
        Level();
        Host.Press("HomeBtn");
        Assert.Equal(1, Scene);
        Host.Press("PlayBtn");
        Host.Wait(1.1f);
        // Escape returns to the menu at index 1, as Home does.
        Host.Command("escape");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void ALevelStartsTheAdsAndShowsItsInterstitialOnce()
    {
        Level();
        Assert.True(MobileAds.initialized);
        Host.Press("HomeBtn");
        // Leaving for the menu shows the loaded interstitial once. InterstitialAd.shown counts
        // only shows of a loaded ad.
        Assert.Equal(1, InterstitialAd.shown);
    }
}
