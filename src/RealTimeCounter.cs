using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown to the next free gift, seeded from the real time elapsed since the last saved gift
/// time.
/// </summary>
public class RealTimeCounter : RealTimeSystem
{
    // Timer panel
    public Text giftTime;               // Time to next gift
    public static bool timer = true;    // Invoke timer to show

    // Local variables
    private float currentHour;
    private float currentMinutes;
    private float currentSeconds;

    private void Start()
    {
        // CheckTime must run before ResetValues, which subtracts the elapsed time it fills in.
        CheckTime();
        ResetValues();
    }

    private void Update()
    {
        Tick();
    }

    private void Tick()
    {
        if (timer)
        {
            // Only seconds drain here; UpdateTime borrows from minutes and hours once seconds drop
            // below -0.1.
            currentSeconds -= Time.deltaTime;
        }

        UpdateTime();
    }

    private void UpdateTime()
    {
        // The -0.1 margin lets the display sit on 00 briefly before wrapping to 59.
        if (currentSeconds < -0.1f)
        {
            if (currentMinutes <= 0)
            {
                if (currentHour > 0)
                {
                    currentHour -= 1;
                    currentMinutes = 59;
                    currentSeconds = 59;
                }
                else
                {
                    // Stopping at zero hours and minutes leaves the counter finished until
                    // ResetClock runs.
                    timer = false;
                }
            }
            else
            {
                if (currentMinutes > 0)
                {
                    currentMinutes -= 1;
                    currentSeconds = 59;
                }
            }
        }

        // The label is only refreshed while the game-over screen is the current state.
        if (GameManager.Instance.CurrentState == GameManager.GameState.GameOver)
        {
            UpdateUI();
        }
    }

    private void UpdateUI()
    {
        // Update Timer panel
        giftTime.text = "FREE GIFT in " + string.Format("{0:00}:{1:00}", currentMinutes, currentSeconds);
    }

    public void ResetClock()
    {
        // The new time is saved first so CheckTime measures an elapsed time near zero and the full
        // 44:59 is restored.
        SaveTime();
        CheckTime();
        ResetValues();
        UpdateUI();
        timer = true;
    }

    private void ResetValues()
    {   
        currentHour = 0;       // 0 Hours
        currentMinutes = 44;   // 44 Minutes
        currentSeconds = 59;   // 59 Seconds

        // The elapsed seconds come off the whole 44:59, which is then split into minutes and
        // seconds again, so 2.5 elapsed minutes give 42:29.
        currentHour -= hours;
        float remaining = currentMinutes * 60 + currentSeconds - seconds;
        currentMinutes = (float)System.Math.Floor(remaining / 60);
        currentSeconds = remaining - currentMinutes * 60;

        // Once the elapsed time passes 44:59 the gift is ready, so the counter is pinned at 00:00
        // and stopped.
        if (currentMinutes < 0)
        {
            currentMinutes = 0;
            currentSeconds = 0;
            timer = false;
        }

        if (currentHour < 0)
        {
            currentHour = 0;
        }
    }
}
