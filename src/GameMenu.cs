/*
 * Drives the in-game menu screens of a Unity scene: it switches panels on and off, forwards button
 * presses to the player's game and sound controllers, and shows saved totals from PlayerPrefs.
 * Start looks up the controllers on the objects named Player and SoundManager, and it must run
 * before any button handler, since each handler calls through those references. Pausing records
 * and mutes music. Resuming restores the music and sets a flag that FixedUpdate picks up to run a
 * short countdown before telling the game to resume. The settings panel keeps each pair of on/off
 * toggles opposite and mirrors them into the controllers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMenu : MonoBehaviour {


    public GameObject PlayMenu;
    public GameObject HUD;
    public GameObject InstructionMenu;
    public GameObject SettingsMenu;
    public GameObject PauseMenu;
    public GameObject GameOverMenu;

    public Text PauseCountdown;
    public Text BestScore;
    public Text GameOverText;
    public Text CurrentScore;
    public Text CurrentVote;
    public Toggle SwipeControls;
    public Toggle GyroControls;
    public Toggle MusicON;
    public Toggle MusicOFF;
    public Toggle SoundON;
    public Toggle SoundOFF;
    public AudioListener GameSound;

    /// <summary>
    /// Looked up once in Start; the handlers below assume these are already set.
    /// </summary>
    private ControllerScriptCS hControllerScriptCS;
    private SoundManagerCS hSoundManagerScriptCS;
    private InGameScriptCS hInGameScriptCS;
    private MissionsControllerCS hMissionsControllerCS;
    private PowerupsMainControllerCS hPowerupsMainControllerCS;
    
    /// <summary>
    /// Resume countdown phase: 0 idle, 1 requested by OnResume, 2 counting in FixedUpdate.
    /// </summary>
    private int iResumeGameState;
    /// <summary>
    /// Time.time when the countdown began, with the fraction dropped by the int cast.
    /// </summary>
    private int iResumeGameStartTime;
    
    public AudioSource[] asMenuSounds;

    private bool isSoundOn;
    private bool isSoundOff;
    /// <summary>
    /// Music setting captured in OnPause so OnResume can put it back.
    /// </summary>
    private bool bMusicBeforePause;

    void Start()
    {
        if (PlayerPrefs.HasKey("MyVote"))
        {
            CurrentVote.text = "Total Vote:" + PlayerPrefs.GetInt("MyVote");
        }
        else
        {
            // この文で、Text コンポーネントの、text オブジェクトに、テキストを表示させます。
            CurrentVote.text = "Total Vote : 0";
        }

        // PlayerPrefs.GetInt yields 0 for a missing key, so the first run shows a distance of
        // zero.
        BestScore.text = "Total Distance : " + PlayerPrefs.GetInt("MySocre");


        // If no object named Player or SoundManager exists, Find returns null and this throws, so
        // the panel setup below never runs.
        hControllerScriptCS = (ControllerScriptCS)GameObject.Find("Player").GetComponent(typeof(ControllerScriptCS));
        hSoundManagerScriptCS = (SoundManagerCS)GameObject.Find("SoundManager").GetComponent(typeof(SoundManagerCS));
        hInGameScriptCS = (InGameScriptCS)GameObject.Find("Player").GetComponent(typeof(InGameScriptCS));
        hPowerupsMainControllerCS = (PowerupsMainControllerCS)GameObject.Find("Player").GetComponent(typeof(PowerupsMainControllerCS));
        hMissionsControllerCS = (MissionsControllerCS)GameObject.Find("Player").GetComponent(typeof(MissionsControllerCS));
        
        // Only the play menu starts visible; the other panels wait for their buttons.
        PlayMenu.SetActive(true);
        HUD.SetActive(false);
        InstructionMenu.SetActive(false);
        SettingsMenu.SetActive(false);
        this.PauseMenu.SetActive(false);
        GameOverMenu.SetActive(false);
    }

    // ** Start
    public void OnTapToPlay()
    {
        // The HUD replaces both the play and game-over panels, so this handler can be used while
        // either one is open.
        hInGameScriptCS.launchGame();
        PlayMenu.SetActive(false);
        GameOverMenu.SetActive(false);
        HUD.SetActive(true);
        hSoundManagerScriptCS.playSound(MenuSounds.ButtonTap);
    }
    public void Instruction()
    {
        InstructionMenu.SetActive(true);
    }
    public void InstructionBack()
    {
        InstructionMenu.SetActive(false);
    }
    public void Settings()
    {
        hSoundManagerScriptCS.playSound(MenuSounds.ButtonTap);
        SettingsMenu.SetActive(true);
        // Called after the panel is shown, so the toggles reflect the current controller state
        // each time it opens.
        HandleSettingsMenu();
    }
    public void SettingsBack()
    {
        SettingsMenu.SetActive(false);
        hSoundManagerScriptCS.playSound(MenuSounds.ButtonTap);
    }
    public void OnPause()
    {
        // Music is muted before the game is paused; the user's setting comes back on resume.
        bMusicBeforePause = hSoundManagerScriptCS.isMusicEnabled();
        // The read above must come before this mute; swapped, it would always record false and
        // resume would stay silent.
        hSoundManagerScriptCS.toggleMusicEnabled(false);
        hInGameScriptCS.pauseGame();
        this.PauseMenu.SetActive(true);
        hSoundManagerScriptCS.playSound(MenuSounds.ButtonTap);
    }
    public void OnResume()
    {
        hSoundManagerScriptCS.playSound(MenuSounds.ButtonTap);
        hSoundManagerScriptCS.toggleMusicEnabled(bMusicBeforePause);
        this.PauseMenu.SetActive(false);
        // Music the user kept on restarts at once, but the game only resumes once the countdown
        // in FixedUpdate finishes.
        iResumeGameState = 1;    // count down to resume the game
    }
    public void OnMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
    //---------- outgame buttons

    public void OnFacebook()
    {
        hSoundManagerScriptCS.playSound(MenuSounds.ButtonTap);
    }

    
    public void OnLeaderBoard()
    {
        // The leaderboard opens only for a signed-in user, and the tap sound plays either way. The
        // cast assumes the active social platform is Google Play Games.
        if (Social.localUser.authenticated)
        {
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
        }
        hSoundManagerScriptCS.playSound(MenuSounds.ButtonTap);
    }
    public void OnGameEndMenu()
    {
        // Music is muted before the death-menu click is passed to the game.
        hSoundManagerScriptCS.toggleMusicEnabled(false);
        hInGameScriptCS.procesClicksDeathMenu();
    }




    public void displayGameOverMenu()
    {

        hSoundManagerScriptCS.toggleMusicEnabled(false);
        GameOverMenu.SetActive(true);
        // Shows this run's distance and the currency units collected, then keeps the larger of the
        // stored and current distance.
        GameOverText.text = "Total Distance : " + hInGameScriptCS.getLevelScore().ToString();

        CurrentScore.text = "Current Vote : " + hPowerupsMainControllerCS.getCurrencyUnits().ToString();


        // Kept as the best run's score.
        PlayerPrefs.SetInt("MySocre", Mathf.Max(PlayerPrefs.GetInt("MySocre"), hInGameScriptCS.getLevelScore()));

        // SOCIAL
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, only a signed-in user reports the run's score, and the callback ignores
            // the result.
            if (Social.localUser.authenticated)
            {
                Social.ReportScore(hInGameScriptCS.getLevelScore(), "LEADERBOARD_ID_PLACEHOLDER", success =>
                {
                });
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Social.localUser.authenticated)
            {

            }
        }
    }


    void FixedUpdate()
    {
        // Most frames stop here; the countdown runs only after OnResume sets state 1.
        if (iResumeGameState == 0) { return; }

        // count down to resume the game
        else if (iResumeGameState == 1)
        {
            PauseCountdown.gameObject.SetActive(true);
            // State 1 lasts one FixedUpdate: it shows the label and stamps the start time.
            this.iResumeGameStartTime = (int)Time.time;
            iResumeGameState = 2;
        }
        else if (iResumeGameState == 2)
        {
            // The label counts down from the start stamp. For example, with a start of 10,
            // Time.time 10.7 shows 3 and 12.5 shows 2, since Mathf.Round rounds halves to even.
            PauseCountdown.text = Mathf.Round(4 - (Time.time - this.iResumeGameStartTime)).ToString();
            // Because the start was truncated, a Time.time of 10.7 at state 1 gives a start of 10
            // and resume at 13.0. The real wait therefore falls between just over two and three
            // seconds.
            if (Time.time - this.iResumeGameStartTime >= 3.0f)
            {
                PauseCountdown.text = string.Empty;
                hInGameScriptCS.processClicksPauseMenu("Resume");
                // Returning to 0 stops countdown frames until the next OnResume.
                this.iResumeGameStartTime = 0;
                iResumeGameState = 0;   // no more count down
            }
        }
    }

    private void HandleSettingsMenu()
    {

        // Each pair is set so exactly one toggle is on, matching the controller's current mode.
        if (hControllerScriptCS.isSwipeControlEnabled() == true)
        {
            SwipeControls.isOn = true;
            GyroControls.isOn = false;
        }
        else
        {
            GyroControls.isOn = true;
            SwipeControls.isOn = false;
        }

        if (hSoundManagerScriptCS.isMusicEnabled() == true)
        {
            MusicON.isOn = true;
            MusicOFF.isOn = false;
        }
        else
        {
            MusicON.isOn = false;
            MusicOFF.isOn = true;
        }

        if (hSoundManagerScriptCS.isSoundEnabled() == true)
        {
            SoundON.isOn = true;
            SoundOFF.isOn = false;
        }
        else
        {
            SoundON.isOn = false;
            SoundOFF.isOn = true;
        }


    }

    public void ToggleOptions(Toggle t)
    {
        // The branch is chosen by the toggle's GameObject name. A toggle not named Swipe, Gyro,
        // MusicON, MusicOFF, SoundON or SoundOFF changes nothing.
        if (t.gameObject.name == "Swipe")
        {
            if (t.isOn == true)
            {
                // Setting the partner's isOn raises its own onValueChanged event, so another
                // handler may run too. The pair stays opposite either way.
                GyroControls.isOn = false;
                hControllerScriptCS.toggleSwipeControls(true);
            }
            else
            {
                GyroControls.isOn = true;
                hControllerScriptCS.toggleSwipeControls(false);
            }
        }
        else if (t.gameObject.name == "Gyro")
        {
            if (t.isOn == true)
            {
                SwipeControls.isOn = false;
                hControllerScriptCS.toggleSwipeControls(false);
            }
            else
            {
                SwipeControls.isOn = true;
                hControllerScriptCS.toggleSwipeControls(true);
            }

        }
        else if (t.gameObject.name == "MusicON")
        {
            if (t.isOn == true)
            {
                // The music toggles also enable or disable the AudioListener, which silences all
                // audio heard in the scene, not just music.
                GameSound.enabled = true;
                MusicOFF.isOn = false;
                hSoundManagerScriptCS.toggleMusicEnabled(true);
            }
            else
            {
                GameSound.enabled = false;
                MusicOFF.isOn = true;
                hSoundManagerScriptCS.toggleMusicEnabled(false);
            }

        }
        else if (t.gameObject.name == "MusicOFF")
        {
            if (t.isOn == true)
            {
                MusicON.isOn = false;
                GameSound.enabled = false;
                hSoundManagerScriptCS.toggleMusicEnabled(false);
            }
            else
            {
                MusicON.isOn = true;
                GameSound.enabled = true;
                hSoundManagerScriptCS.toggleMusicEnabled(true);
            }

        }
        else if (t.gameObject.name == "SoundON")
        {
            if (t.isOn == true)
            {
                // The sound toggles change only the sound manager's effects setting and leave the
                // AudioListener alone.
                SoundOFF.isOn = false;
                hSoundManagerScriptCS.toggleSoundEnabled(true);
            }
            else
            {
                SoundOFF.isOn = true;
                hSoundManagerScriptCS.toggleSoundEnabled(false);
            }

        }
        else if (t.gameObject.name == "SoundOFF")
        {
            if (t.isOn == true)
            {
                SoundON.isOn = false;
                hSoundManagerScriptCS.toggleSoundEnabled(false);
            }
            else
            {
                SoundON.isOn = true;
                hSoundManagerScriptCS.toggleSoundEnabled(true);
            }

        }

    }

}
