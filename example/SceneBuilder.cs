/*
 * Creates the objects the game's scripts expect and fills GameMenu's panel, text, toggle and sound
 * fields with them. It then steps one frame so the scripts' Start methods run before any command.
 * Program and the tests drive time through Step and Wait, and press toggles and triggers through
 * Flip and Touch. LoadLevel empties the scene, so Rebuild builds everything again whenever the
 * menu object is gone, and Menu is repointed to the new menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Builds the scene that the scripts look up by name and tag, as the editor would hold it, and plays
// frames of the engine over it.
public static class SceneBuilder
{
    /// <summary>
    /// Simulated seconds per frame, so Wait(1) steps 50 frames; each Build also spends one frame.
    /// </summary>
    public const float Frame = 0.02f;
    /// <summary>
    /// Reassigned on each Build, so a reference held across a level load still points at the
    /// cleared menu.
    /// </summary>
    public static GameMenu Menu;

    public static void Build()
    {
        GameObject menuObject = new GameObject("GameMenu");
        Menu = menuObject.AddComponent<GameMenu>();
        Menu.GameSound = menuObject.AddComponent<AudioListener>();
        Menu.PlayMenu = Child(menuObject, "PlayMenu");
        Menu.HUD = Child(menuObject, "HUD");
        Menu.InstructionMenu = Child(menuObject, "InstructionMenu");
        Menu.SettingsMenu = Child(menuObject, "SettingsMenu");
        Menu.PauseMenu = Child(menuObject, "PauseMenu");
        Menu.GameOverMenu = Child(menuObject, "GameOverMenu");
        Menu.PauseCountdown = Add<Text>(Menu.HUD, "PauseCountdown");
        Menu.PauseCountdown.gameObject.SetActive(false);
        Menu.BestScore = Add<Text>(Menu.PlayMenu, "BestScore");
        Menu.CurrentVote = Add<Text>(Menu.PlayMenu, "CurrentVote");
        Menu.GameOverText = Add<Text>(Menu.GameOverMenu, "GameOverText");
        Menu.CurrentScore = Add<Text>(Menu.GameOverMenu, "CurrentScore");
        Menu.SwipeControls = Add<Toggle>(Menu.SettingsMenu, "Swipe");
        Menu.GyroControls = Add<Toggle>(Menu.SettingsMenu, "Gyro");
        Menu.MusicON = Add<Toggle>(Menu.SettingsMenu, "MusicON");
        Menu.MusicOFF = Add<Toggle>(Menu.SettingsMenu, "MusicOFF");
        Menu.SoundON = Add<Toggle>(Menu.SettingsMenu, "SoundON");
        Menu.SoundOFF = Add<Toggle>(Menu.SettingsMenu, "SoundOFF");
        // Swipe, music on and sound on start checked, matching the true defaults in
        // ControllerScriptCS and SoundManagerCS. The other toggles keep isOn false.
        Menu.SwipeControls.isOn = Menu.MusicON.isOn = Menu.SoundON.isOn = true;

        GameObject soundManager = new GameObject("SoundManager");
        SoundManagerCS sounds = soundManager.AddComponent<SoundManagerCS>();
        sounds.asMenuSounds = new[] { Source(soundManager, "ButtonTap", 0.2f) };
        sounds.asMusic = Source(soundManager, "Music", 120f);

        // The tag lets scripts find the player with FindGameObjectWithTag. Feet, added below, is
        // its only child, and Touch uses child 0 as the entering collider.
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<ControllerScriptCS>();
        player.AddComponent<InGameScriptCS>();
        player.AddComponent<PowerupsMainControllerCS>();
        player.AddComponent<MissionsControllerCS>();
        player.AddComponent<RaycastCharacterController2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        PlayerSoundManager playerSounds = player.AddComponent<PlayerSoundManager>();
        playerSounds.WalkSound = new AudioClip("walk", 0.5f);
        playerSounds.JumpSound = new AudioClip("jump", 0.4f);
        Add<Collider2D>(player, "Feet");

        GameObject controls = new GameObject("Controls");
        // Cover is created first, so it is child 0, the buttons are children 1 to 5 and TheEnd is
        // 6. FadeInOut.HideControls hides children 2 to 5, Left to Action, and leaves Pause.
        controls.AddComponent<FadeInOut>().cover = Add<CanvasGroup>(controls, "Cover");
        foreach (string button in new[] { "Pause", "Left", "Right", "Jump", "Action" })
        {
            Child(controls, button);
        }
        // Built inactive, so Find cannot see it until another script activates it.
        Child(controls, "TheEnd").SetActive(false);

        GameObject exit = new GameObject("Exit");
        exit.AddComponent<AudioSource>();
        exit.AddComponent<LastLevel>().splash = new AudioClip("splash", 1f);

        GameObject platform = new GameObject("Platform");
        platform.AddComponent<Animator>();
        Add<RotateOnTrigger>(platform, "Rotate");
        Engine.Step(Frame);
    }

    // A frame; a scene loaded in it is built before the next.
    public static void Step()
    {
        Engine.Step(Frame);
        Rebuild();
    }

    public static void Rebuild()
    {
        // Find gives null once LoadLevel has emptied the scene. The whole scene is then built
        // anew, which also advances the clock one frame.
        if (GameObject.Find("GameMenu") == null)
        {
            Build();
        }
    }

    public static void Wait(float seconds, Action eachFrame = null)
    {
        // Rounds to whole frames and runs none for zero or negative time.
        for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
        {
            Step();
            eachFrame?.Invoke();
        }
    }

    // As the toggle's change event does.
    public static void Flip(Toggle toggle)
    {
        // isOn changes first, so ToggleOptions reads the new value.
        toggle.isOn = !toggle.isOn;
        Menu.ToggleOptions(toggle);
    }

    // The player's child collider enters the named trigger.
    public static void Touch(string name)
    {
        // Throws if the trigger or the player cannot be found.
        GameObject.Find(name).SendMessage("OnTriggerEnter2D", GameObject.Find("Player").transform.GetChild(0).GetComponent<Collider2D>());
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    private static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        return Child(parent, name).AddComponent<T>();
    }

    private static AudioSource Source(GameObject owner, string clip, float length)
    {
        AudioSource source = owner.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        return source;
    }
}
