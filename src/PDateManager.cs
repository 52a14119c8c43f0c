/*
 * Gives the whole hours from the Unix epoch to the current local time, truncated toward zero.
 */
using System;
using UnityEngine;

public class PDateManager : MonoBehaviour
{
    public long TimeInHours
    {
        get
        {
            TimeSpan timeSpan = DateTime.Now - new DateTime(1970, 1, 1);
            return (long)timeSpan.TotalHours;
        }
        set
        {

        }
    }
}
