// The start: plays the engine's part for the game's scripts. An argument names the platform played
// (Android, IPhonePlayer, LinuxPlayer); each line of standard input is a command (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Enum.Parse is case-sensitive and throws on an unknown name. It runs outside the loop's try, so a
// bad argument stops the program.
Application.platform = args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.LinuxPlayer;
SceneBuilder.Build();
string last = null;
string line;
while ((line = Console.ReadLine()) != null)
{
    // The line splits into at most two parts: "level 4" gives level and 4, and a longer rest stays
    // whole. An empty line gives one empty word, which falls to default.
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1] : "";
    try
    {
        switch (words[0])
        {
            case "toggle":
                SceneBuilder.Flip(GameObject.Find(argument).GetComponent<Toggle>());
                break;
            case "wait":
                // For wait 1, Wait runs round(0.98 / 0.02) = 49 frames and prints each change.
                // Step then makes the 50th frame, whose state the unconditional Show below prints
                // once.
                SceneBuilder.Wait(float.Parse(argument) - SceneBuilder.Frame, () => Show(false));
                SceneBuilder.Step();
                break;
            case "level":
                Application.LoadLevel(argument);
                break;
            case "touch":
                SceneBuilder.Touch(argument);
                break;
            case "anim":
                GameObject.Find("Player").GetComponent<Animator>().Play(argument);
                break;
            case "signin":
                Social.localUser.authenticated = true;
                break;
            default:
                // Any other word is a handler name sent to the menu object, such as OnTapToPlay.
                // An unknown name prints the stub's no-receiver notice instead of throwing.
                SceneBuilder.Menu.gameObject.SendMessage(words[0]);
                break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
    // A command or frame may have loaded a level and emptied the scene, so it is rebuilt before
    // Show reads Menu.
    SceneBuilder.Rebuild();
    Show(true);
}

// The scene's name, the menu panels shown, and each shown Text and Toggle; during a wait, each change.
void Show(bool always)
{
    GameMenu menu = SceneBuilder.Menu;
    List<string> shown = new List<string> { "scene " + Application.loadedLevelName };
    GameObject[] panels = { menu.PlayMenu, menu.HUD, menu.InstructionMenu, menu.SettingsMenu, menu.PauseMenu, menu.GameOverMenu };
    shown.AddRange(panels.Where(p => p.activeInHierarchy).Select(p => p.name));
    Text[] texts = { menu.PauseCountdown, menu.BestScore, menu.CurrentVote, menu.GameOverText, menu.CurrentScore };
    shown.AddRange(texts.Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.name + " \"" + t.text + "\""));
    Toggle[] toggles = { menu.SwipeControls, menu.GyroControls, menu.MusicON, menu.MusicOFF, menu.SoundON, menu.SoundOFF };
    shown.AddRange(toggles.Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.name + (t.isOn ? " on" : " off")));
    string state = string.Join(" | ", shown);
    // last is updated either way, so during a wait each change is printed once.
    if (always || state != last) Console.WriteLine(state);
    last = state;
}
