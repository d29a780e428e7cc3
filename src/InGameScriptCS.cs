/*
 * Tracks a run's distance. launchGame zeroes it and starts the run, and each unpaused frame adds
 * fRunSpeed times deltaTime. pauseGame and a Resume click stop and restart that growth.
 * procesClicksDeathMenu ends the run and shows game over through the menu found in Start.
 * getLevelScore truncates, so one second at speed 10 gives about 10.
 */
using UnityEngine;

public class InGameScriptCS : MonoBehaviour
{
    public float fRunSpeed = 10.0f;

    private GameMenu hGameMenu;
    private float fDistance;
    private bool bGameRunning;
    private bool bGamePaused;

    void Start()
    {
        hGameMenu = (GameMenu)GameObject.Find("GameMenu").GetComponent(typeof(GameMenu));
    }

    void Update()
    {
        if (bGameRunning && !bGamePaused)
        {
            fDistance += fRunSpeed * Time.deltaTime;
        }
    }

    public void launchGame()
    {
        fDistance = 0;
        bGamePaused = false;
        bGameRunning = true;
    }

    public void pauseGame()
    {
        bGamePaused = true;
    }

    // Takes a PauseMenuEvents name.
    public void processClicksPauseMenu(string sEvent)
    {
        if (sEvent == PauseMenuEvents.Resume.ToString())
        {
            bGamePaused = false;
        }
    }

    public void procesClicksDeathMenu()
    {
        bGameRunning = false;
        hGameMenu.displayGameOverMenu();
    }

    public int getLevelScore()
    {
        return (int)fDistance;
    }
}
