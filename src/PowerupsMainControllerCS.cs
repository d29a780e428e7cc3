using UnityEngine;

public class PowerupsMainControllerCS : MonoBehaviour
{
    // Nothing collects currency yet, so a run's count stays 0.
    private int iCurrencyUnits = 0;

    public int getCurrencyUnits()
    {
        return iCurrencyUnits;
    }
}
