/*
 * Simulates signal strength. Each read draws 0, 1 or 2; a 1, about one read in three, shows a "No
 * Network..." alert and gives 0, and any other draw gives 1.
 */
using System;
using TMPro;
using UnityEngine;

public class PSignalManager : MonoBehaviour
{
    public int SignalStrength
    {
        get
        {
            var result = UnityEngine.Random.Range(0, 3);
            if (result == 1)
            {
                PopupAlertManager.Instance.DisplayAlert("No Network...");
                return 0;
            }
            else
            {
                return 1;
            }
        }
        set
        {

        }
    }
}
