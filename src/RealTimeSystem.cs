/*
 * Measures how long it has been since a saved moment, which is kept in PlayerPrefs as the binary
 * form of a DateTime written into a string. Subclasses call CheckTime and then read the result
 * from the public fields.
 */
using UnityEngine;
using System;

public class RealTimeSystem : MonoBehaviour
{
    // Time tracker
    private DateTime currentTime;
    private DateTime previousTime;
    public string saveLocation;

    // Time difference between currentTime and previousTime
    public float hours;
    public float minutes;
    public float seconds;

     void Start()
    {
    }

    public void CheckTime()
    {
        saveLocation = "lastSaveTime1";
        currentTime = DateTime.Now;
        // If nothing is saved yet, "1" goes through FromBinary and gives a date near the start of
        // the DateTime range, so the measured gap comes out very large.
        String previousTimeReference = PlayerPrefs.GetString(saveLocation, "1");
        long previousTimeWaypoint = Convert.ToInt64(previousTimeReference);
        previousTime = DateTime.FromBinary(previousTimeWaypoint);
        TimeSpan timeDifference = currentTime.Subtract(previousTime);

        // Pass values to realtime timer
        hours = (float)timeDifference.TotalHours;
        minutes = (float)timeDifference.TotalMinutes;
        seconds = (float)timeDifference.TotalSeconds;
    }

    public void SaveTime()
    {
        String saveTime = DateTime.Now.ToBinary().ToString();
        // The value is written under saveLocation, which only CheckTime assigns, so CheckTime must
        // have run at least once before this.
        PlayerPrefs.SetString(saveLocation, saveTime);
    }
}
