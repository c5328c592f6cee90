/*
 * Tests the start screens by driving Host with simulated time, button presses and commands, then
 * checking the scene index, UI components, PlayerPrefs and Application state. Each test gets its
 * own saved-data folder from Play, but Menu() restarts the program within a test. Values saved by
 * earlier starts, such as the start count behind the rating panel and the chosen level, therefore
 * carry into later starts of the same test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void TheSplashOpensTheMenuAfterThreeSeconds()
    {
        Host.Start(720);
        // 2.9 seconds is just under the splash length, and 2.9 + 0.2 = 3.1 is just over it, the
        // same wait Menu() uses.
        Host.Wait(2.9f);
        Assert.Equal(0, Scene);
        Host.Wait(0.2f);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void PlayFadesToBlackThenOpensTheSavedLevelAlsoAfterARestart()
    {
        Menu();
        Host.Press("PlayBtn");
        // At 0.5 s the fade is about half done, so the overlay alpha should be between 0.4 and 0.7
        // while the menu is still the active scene.
        Host.Wait(0.5f);
        Assert.Equal(1, Scene);
        Assert.InRange(Find<Image>("Overlay").color.a, 0.4f, 0.7f);
        Host.Wait(0.6f);
        Assert.Equal(2, Scene);

        // After a restart with level 6 saved, Play loads build index 6, and that level's label
        // reads 5/10.
        PlayerPrefs.SetInt("CurrentLevel", 6);
        Menu();
        Host.Press("PlayBtn");
        Host.Wait(1.1f);
        Assert.Equal(6, Scene);
        Assert.Equal("5/10", Text("LevelText"));
    }

    [Fact]
    public void TheFourthMenuStartAsksForARatingUntilRated()
    {
        // Starts one to three show no panel; the fourth start does.
        for (int start = 0; start < 3; start++) Assert.False(Menu().ratePanel.activeSelf);
        SceanManager menu = Menu();
        Assert.True(menu.ratePanel.activeSelf);
        Assert.True(Host.Press("RateBtn"));
        Assert.False(menu.ratePanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Assert.Contains("details?id=", Application.openedURL);
        // Once Rated is 1, four more starts, including the one where the count would come round
        // again, show no panel.
        for (int start = 0; start < 4; start++) Assert.False(Menu().ratePanel.activeSelf);
    }

    [Fact]
    public void LaterOnlyClosesThePanelAndTheCountStartsAgain()
    {
        for (int start = 0; start < 3; start++) Menu();
        SceanManager menu = Menu();
        Assert.True(Host.Press("LaterBtn"));
        Assert.False(menu.ratePanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Rated"));
        Assert.Null(Application.openedURL);
        // Later leaves Rated at 0, so the count runs again: three quiet starts, then the panel.
        for (int start = 0; start < 3; start++) Assert.False(Menu().ratePanel.activeSelf);
        Assert.True(Menu().ratePanel.activeSelf);
    }

    [Fact]
    public void VolumeMutesAndUnmutesAndAMenuStartedMutedShowsIt()
    {
        Menu();
        Host.Press("VolumeBtn");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("OffVolume", Find<Image>("Volume").sprite.name);
        Host.Press("PlayBtn");
        // The 1.1 s wait covers the fade into the level. Returning home then builds a new menu,
        // whose icon must still show the muted state.
        Host.Wait(1.1f);
        Host.Press("HomeBtn");
        Host.Wait(0.1f);
        Assert.Equal("OffVolume", Find<Image>("Volume").sprite.name);
        Host.Press("VolumeBtn");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("OnVolume", Find<Image>("Volume").sprite.name);
    }

    [Fact]
    public void InstructionsOpenAndCloseTheirPanel()
    {
        SceanManager menu = Menu();
        Host.Press("InstructionsBtn");
        Assert.True(menu.instructionPanel.activeSelf);
        Host.Press("InstructionsBtnClose");
        Assert.False(menu.instructionPanel.activeSelf);
    }

    [Fact]
    public void InstructionPagesSlideInFromTheRightAndBackFromTheLeft()
    {
        Menu();
        Host.Press("InstructionsBtn");
        // Previous is expected not to respond on the first page.
        Assert.False(Host.Press("PreviousBTN"));
        Assert.True(Host.Press("NextBTN"));
        Assert.Equal("rightin", Find<Animator>("Page1").state);
        Assert.Equal("leftout", Find<Animator>("Page0").state);
        Host.Wait(1);
        Assert.True(Host.Press("PreviousBTN"));
        Assert.Equal("rightout", Find<Animator>("Page1").state);
        Assert.Equal("leftin", Find<Animator>("Page0").state);
        Host.Wait(1);
        Assert.False(Host.Press("PreviousBTN"));
    }

    [Fact]
    public void InstructionButtonsLockForASecondAndNextHidesOnTheLastPage()
    {
        Menu();
        Host.Press("InstructionsBtn");
        Host.Press("NextBTN");
        // Right after a page change, both buttons are expected to stay locked until a second has
        // passed.
        Assert.False(Host.Press("NextBTN"));
        Assert.False(Host.Press("PreviousBTN"));
        Host.Wait(1);
        Assert.True(Host.Press("NextBTN"));
        Host.Wait(1);
        Assert.True(Host.Press("NextBTN"));
        Host.Wait(1);
        // After three moves the last page is shown, where Next is expected not to respond while
        // Previous still does.
        Assert.False(Host.Press("NextBTN"));
        Assert.True(Host.Press("PreviousBTN"));
    }

    [Fact]
    public void ExitAndEscapeQuitTheProgram()
    {
        Menu();
        Host.Press("ExitBtn");
        Assert.True(Application.hasQuit);
        Menu();
        Host.Command("escape");
        Assert.True(Application.hasQuit);
    }
}
