/*
 * Tests that drive the game scripts through SceneBuilder and the stub engine, checking object
 * state and printed lines. The stubs keep static state (scene, preferences, clock, signed-in user,
 * platform), so tests run one at a time. The constructor clears preferences, signs out, picks
 * Linux, captures the console and loads MainMenu. Buttons are pressed by sending handler names to
 * the menu object. Printed empties the captured output, so each count covers only what came after
 * the previous one. The clock is never reset.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private readonly StringWriter output = new StringWriter();
    private GameMenu menu;

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Social.localUser.authenticated = false;
        Application.platform = RuntimePlatform.LinuxPlayer;
        System.Console.SetOut(output);
        Load("MainMenu");
    }

    private void Load(string level)
    {
        // Every level name yields the same built scene; only loadedLevelName differs.
        Application.LoadLevel(level);
        SceneBuilder.Build();
        menu = SceneBuilder.Menu;
    }

    private void Click(string button)
    {
        menu.gameObject.SendMessage(button);
        // A handler may load a level, so the menu reference is taken from the possibly rebuilt
        // scene.
        SceneBuilder.Rebuild();
        menu = SceneBuilder.Menu;
    }

    private T Player<T>() => GameObject.Find("Player").GetComponent<T>();

    private int Printed(string text)
    {
        int count = output.ToString().Split('\n').Count(l => l.Contains(text));
        output.GetStringBuilder().Clear();
        return count;
    }

    private class Resettable : MonoBehaviour
    {
        public int resets;

        /// <summary>
        /// Private, yet reached, because the stub's SendMessage finds methods by name through
        /// reflection, nonpublic ones included.
        /// </summary>
        void Reset() { resets++; }
    }

    [Fact]
    public void MainMenuShowsThePlayMenuAndTheSavedVoteAndDistance()
    {
        Assert.Equal(new[] { true, false, false, false, false, false }, new[] { menu.PlayMenu, menu.HUD, menu.InstructionMenu, menu.SettingsMenu, menu.PauseMenu, menu.GameOverMenu }.Select(p => p.activeSelf));
        Assert.Equal("Total Vote : 0", menu.CurrentVote.text);
        PlayerPrefs.SetInt("MyVote", 5);
        // The key MySocre holds the distance the menu shows as Total Distance.
        PlayerPrefs.SetInt("MySocre", 42);
        Load("MainMenu");
        Assert.Equal("Total Vote:5", menu.CurrentVote.text);
        Assert.Equal("Total Distance : 42", menu.BestScore.text);
    }

    [Fact]
    public void PlayStartsARunFromZeroThatGrowsWithTime()
    {
        Click("OnTapToPlay");
        Assert.True(menu.HUD.activeSelf && !menu.PlayMenu.activeSelf);
        Assert.Equal(1, Printed("plays ButtonTap"));
        SceneBuilder.Wait(1f);
        // Fifty 0.02 s frames at speed 10 give about 10. Float rounding in the sum can leave it
        // just under 10, which truncates to 9.
        Assert.InRange(Player<InGameScriptCS>().getLevelScore(), 9, 10);
        Click("OnTapToPlay");
        Assert.Equal(0, Player<InGameScriptCS>().getLevelScore());
    }

    [Fact]
    public void InstructionsOpenAndClose()
    {
        Click("Instruction");
        Assert.True(menu.InstructionMenu.activeSelf);
        Click("InstructionBack");
        Assert.False(menu.InstructionMenu.activeSelf);
    }

    [Fact]
    public void SettingsShowTheCurrentState()
    {
        SceneBuilder.Flip(menu.GyroControls);
        // Gyro is turned on through the handler, then only its isOn is cleared. Opening the
        // settings must therefore restore the toggles from the scripts' state.
        menu.GyroControls.isOn = false;
        Click("Settings");
        Assert.Equal(1, Printed("plays ButtonTap"));
        Assert.True(menu.SettingsMenu.activeSelf && menu.GyroControls.isOn && menu.MusicON.isOn && menu.SoundON.isOn);
        Assert.False(menu.SwipeControls.isOn || menu.MusicOFF.isOn || menu.SoundOFF.isOn);
        Click("SettingsBack");
        Assert.False(menu.SettingsMenu.activeSelf);
    }

    [Fact]
    public void TogglePairsSwitchControlsMusicAndSound()
    {
        ControllerScriptCS controller = Player<ControllerScriptCS>();
        // Gyro and swipe work as a pair: checking one unchecks the other and sets the controller's
        // swipe flag.
        SceneBuilder.Flip(menu.GyroControls);
        Assert.False(controller.isSwipeControlEnabled() || menu.SwipeControls.isOn);
        SceneBuilder.Flip(menu.SwipeControls);
        Assert.True(controller.isSwipeControlEnabled() && !menu.GyroControls.isOn);

        SceneBuilder.Flip(menu.MusicOFF);
        Assert.Equal(1, Printed("stops Music"));
        Assert.False(menu.GameSound.enabled || menu.MusicON.isOn);
        SceneBuilder.Flip(menu.MusicON);
        Assert.Equal(1, Printed("plays Music"));
        Assert.True(menu.GameSound.enabled && !menu.MusicOFF.isOn);

        SceneBuilder.Flip(menu.SoundOFF);
        Click("OnFacebook");
        // Searching for ButtonTap without "plays" rules out any line naming it while sound is off.
        Assert.Equal(0, Printed("ButtonTap"));
        SceneBuilder.Flip(menu.SoundON);
        Click("OnFacebook");
        Assert.Equal(1, Printed("plays ButtonTap"));
        Assert.False(menu.SoundOFF.isOn);
    }

    [Fact]
    public void PauseStopsTheRunAndResumeCountsDownFromTheWholeSecond()
    {
        InGameScriptCS game = Player<InGameScriptCS>();
        Click("OnTapToPlay");
        Click("OnPause");
        Assert.Equal(1, Printed("stops Music"));
        Assert.True(menu.PauseMenu.activeSelf);
        while (Time.time % 1f < 0.6f) SceneBuilder.Step();
        // The loop above stops at least 0.6 s past a whole second. If resumed at 5.62 s, whole is
        // 5, the text reads 3 at 5.66 s and is empty by 8.0 s. So the countdown ends on the
        // clock's whole seconds.
        Click("OnResume");
        Assert.Equal(1, Printed("plays Music"));
        Assert.False(menu.PauseMenu.activeSelf);
        SceneBuilder.Step();
        int whole = (int)Time.time;
        SceneBuilder.Step();
        Assert.Equal("3", menu.PauseCountdown.text);
        while (Time.time < whole + 3f) SceneBuilder.Step();
        Assert.Equal("", menu.PauseCountdown.text);
        // The run was paused right after launch and gains nothing until the countdown ends.
        Assert.Equal(0, game.getLevelScore());
        SceneBuilder.Wait(1f);
        Assert.True(game.getLevelScore() > 0);
        SceneBuilder.Flip(menu.MusicOFF);
        Click("OnPause");
        Click("OnResume");
        Assert.Equal(0, Printed("plays Music"));
    }

    [Fact]
    public void MainMenuButtonLoadsTheMainMenu()
    {
        Load("2");
        Click("OnMainMenu");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void LeaderboardShowsOnlyWhenSignedIn()
    {
        Click("OnLeaderBoard");
        Assert.Equal(0, Printed("leaderboard"));
        Social.localUser.authenticated = true;
        Click("OnLeaderBoard");
        Assert.Equal(1, Printed("leaderboard LEADERBOARD_ID_PLACEHOLDER shown"));
    }

    [Fact]
    public void FacebookPlaysTheTapSound()
    {
        Click("OnFacebook");
        Assert.Equal(1, Printed("plays ButtonTap"));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, true, 1)]
    [InlineData(RuntimePlatform.Android, false, 0)]
    [InlineData(RuntimePlatform.IPhonePlayer, true, 0)]
    public void GameOverShowsSavesAndReportsTheDistance(RuntimePlatform platform, bool signedIn, int reports)
    {
        // Only a signed-in Android player reports; iPhone never does, signed in or not.
        Application.platform = platform;
        Social.localUser.authenticated = signedIn;
        Click("OnTapToPlay");
        SceneBuilder.Wait(1f);
        Click("OnGameEndMenu");
        int distance = Player<InGameScriptCS>().getLevelScore();
        Assert.True(distance > 0 && menu.GameOverMenu.activeSelf);
        Assert.Equal(reports, Printed("score " + distance + " reported to LEADERBOARD_ID_PLACEHOLDER"));
        Assert.Equal("Total Distance : " + distance, menu.GameOverText.text);
        Assert.Equal("Current Vote : 0", menu.CurrentScore.text);
        SceneBuilder.Wait(1f);
        // Game over stops the run, so a further second leaves the distance unchanged.
        Assert.Equal(distance, Player<InGameScriptCS>().getLevelScore());
        Click("OnMainMenu");
        Assert.Equal("Total Distance : " + distance, menu.BestScore.text);
        // A second run ended at once scores 0 and must not lower the saved best.
        Click("OnTapToPlay");
        Click("OnGameEndMenu");
        Click("OnMainMenu");
        Assert.Equal("Total Distance : " + distance, menu.BestScore.text);
    }

    [Fact]
    public void LeavingANumberedLevelFadesAndLoadsTheNext()
    {
        Load("3");
        CrossPlatformInputManager.SetAxis("Horizontal", 1f);
        SceneBuilder.Touch("Exit");
        Assert.False(Player<RaycastCharacterController2D>().controllerActive);
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Horizontal"));
        Assert.Equal(1, Printed("interstitial ad shown"));
        Transform controls = GameObject.Find("Controls").transform;
        // Children 2 to 5 are Left, Right, Jump and Action, in SceneBuilder's order.
        Assert.All(Enumerable.Range(2, 4), i => Assert.False(controls.GetChild(i).gameObject.activeSelf));
        SceneBuilder.Wait(0.5f);
        // Alpha near 0.5 after half a second means a fade of about one second.
        Assert.Equal(0.5f, controls.GetComponent<FadeInOut>().cover.alpha, 0.05f);
        SceneBuilder.Wait(1.4f);
        // Still level 3 at 1.9 s after the touch but 4 by 2.1 s, so the next level loads about 2 s
        // after leaving.
        Assert.Equal("3", Application.loadedLevelName);
        SceneBuilder.Wait(0.2f);
        Assert.Equal("4", Application.loadedLevelName);
        Assert.Equal("4-1", PlayerPrefs.GetString("CurrentLevel"));
    }

    [Fact]
    public void LevelFiveAndTheEndPlayTheSplash()
    {
        Load("5");
        SceneBuilder.Touch("Exit");
        SceneBuilder.Wait(2.1f);
        Assert.Equal(1, Printed("Exit plays splash once"));
        Assert.Equal("End", Application.loadedLevelName);

        SceneBuilder.Touch("Exit");
        Transform controls = GameObject.Find("Controls").transform;
        // Cover, Pause and TheEnd are active: the four buttons are hidden, and TheEnd, built
        // inactive, has been switched on.
        Assert.Equal(new[] { true, true, false, false, false, false, true }, Enumerable.Range(0, 7).Select(i => controls.GetChild(i).gameObject.activeSelf));
        SceneBuilder.Wait(3.9f);
        // At End the splash waits about 4 s: none by 3.9 s and one by 4.1 s. Then progress resets
        // to 1-1 and MainMenu loads.
        Assert.Equal(0, Printed("Exit plays splash"));
        SceneBuilder.Wait(0.2f);
        Assert.Equal(1, Printed("Exit plays splash"));
        Assert.Equal("1-1", PlayerPrefs.GetString("CurrentLevel"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void PlayerPlaysJumpOnceAndRepeatsWalk()
    {
        Player<Animator>().Play("fall");
        SceneBuilder.Wait(1f);
        // Holding fall for a second plays jump once, not every frame.
        Assert.Equal(1, Printed("plays jump"));
        Player<Animator>().Play("idle");
        SceneBuilder.Wait(0.1f);
        Player<Animator>().Play("fall");
        SceneBuilder.Wait(0.1f);
        Assert.Equal(1, Printed("plays jump"));
        Player<Animator>().Play("walk");
        SceneBuilder.Wait(1.1f);
        // SceneBuilder's walk clip lasts 0.5 s, so 1.1 s of walking holds starts at about 0, 0.5
        // and 1.0 s. Walk is expected to restart each time its clip ends.
        Assert.Equal(3, Printed("plays walk"));
    }

    [Fact]
    public void OnlyThePlayersColliderSetsThePlatformBool()
    {
        Animator platform = GameObject.Find("Platform").GetComponent<Animator>();
        GameObject.Find("Rotate").SendMessage("OnTriggerEnter2D", new GameObject("Stone").AddComponent<Collider2D>());
        // A collider on another object must not set the bool; Touch sends the player's Feet, which
        // does.
        Assert.False(platform.GetBool("Rotate"));
        SceneBuilder.Touch("Rotate");
        Assert.True(platform.GetBool("Rotate"));
    }

    [Fact]
    public void ResetItemsResetsEachItemAndLogsOneWithoutReset()
    {
        Resettable item = new GameObject("Item").AddComponent<Resettable>();
        ResetItems reset = new GameObject("Reset").AddComponent<ResetItems>();
        reset.ResetableItems.Add(item.gameObject);
        reset.ResetableItems.Add(new GameObject("Stone"));
        reset.ResetGameObject();
        Assert.Equal(1, item.resets);
        // The Stone has no receiver, so the stub prints its notice once while the item is still
        // reset.
        Assert.Equal(1, Printed("SendMessage Reset has no receiver!"));
    }
}
