/*
 * Reports the local time of day in whole seconds, from 0 to 86400; at 13:30:15,
 * CurrentTimeInSeconds is 48615.
 */
using System;
using TMPro;
using UnityEngine;

public class PClockManager : MonoBehaviour
{
    public int CurrentTimeInSeconds
    {
        get
        {
            int seconds = (int)DateTime.Now.TimeOfDay.TotalSeconds;
            if (seconds < 0 || seconds > 86400)
            {
                Debug.LogError("Clock is messed up");
            }
            return Math.Clamp(seconds, 0, 86400);
        }
        set
        {

        }
    }
}
