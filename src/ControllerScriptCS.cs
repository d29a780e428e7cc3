/*
 * Holds the swipe-controls switch, on until toggleSwipeControls sets it.
 */
using UnityEngine;

public class ControllerScriptCS : MonoBehaviour
{
    private bool bSwipeControlsEnabled = true;

    public bool isSwipeControlEnabled()
    {
        return bSwipeControlsEnabled;
    }

    public void toggleSwipeControls(bool state)
    {
        bSwipeControlsEnabled = state;
    }
}
