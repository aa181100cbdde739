/*
 * Runs a countdown for the current tile during gameplay, unless it is the player's first time or a
 * continue is pending. Over TotalTime seconds it fades the tile's colour from transparent black to
 * the background's new colour. Once the time runs out, each such frame plays the explode sound and
 * sets the ball to Burst. GameManager's SlowDown, TripMode and Normal events switch TotalTime to
 * 10 s, to 4 s, or back to the saved value. ResetTime restarts the countdown and shortens it in
 * Regular mode.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {

    static TimeManager timeManager;

    float ElapsedTime = 0.0f;
    /// <summary>
    /// Each ResetTime in Regular mode subtracts 0.06 while TotalTime is at least 2. From 6 s that
    /// takes 67 resets, ending near 1.98 s, where shrinking stops.
    /// </summary>
    float TotalTime = 6.0f;
    /// <summary>
    /// Saves the duration in force before a power-up so that Normal can restore it.
    /// </summary>
    float lastTime;
    float decreaseSpeed = 0.06f;

    public bool isContinue;
    public GameObject currentTile;

    /// <summary>
    /// Alpha is 0, so a tile starts fully transparent and fades in.
    /// </summary>
    Color32 currentColor = new Color32(0, 0, 0, 0);
    Color32 newColor;

    private void Start() {
        lastTime = TotalTime;
    }

    void OnEnable() {
        GameManager.Instance.SlowDown += SlowDown;
        GameManager.Instance.TripMode += Tripmode;
        GameManager.Instance.Normal += Normal;
    }

    void Update() {
        if(GameManager.Instance.CurrentState == GameManager.GameState.Gameplay && !PlayerManager.instance.isFirstTime && !isContinue) {
            newColor = BackgroundManager.instance.newColor;
            CheckTime();
        }
    }
    
    void CheckTime() {
        if(ElapsedTime < TotalTime) {
            ElapsedTime += Time.deltaTime;
            // Color32.Lerp with t = ElapsedTime / TotalTime. For example, 3 s into a 6 s countdown
            // gives t = 0.5, halfway between the two colours.
            currentTile.GetComponent<SpriteRenderer>().color = Color32.Lerp(currentColor, newColor, ElapsedTime / TotalTime);
        } else {
            AudioManager.instance.PlaySound("Explode");
            Ball.instance.currentBallState = Ball.BallState.Burst;
        }
    }

    void SlowDown() {
        // Restarting ElapsedTime lets the current tile's fade begin again at the new length.
        ElapsedTime = 0f;
        lastTime = TotalTime;
        TotalTime = 10.0f;
    }
    void Tripmode() {
        ElapsedTime = 0f;
        lastTime = TotalTime;
        TotalTime = 4.0f;
    }
    void Normal() {
        // Only the length is restored. ElapsedTime keeps running, so the fade continues against
        // the restored duration.
        TotalTime = lastTime;
    }

    public void ResetTime() {
        ElapsedTime = 0.0f;
        if(isContinue) {
            isContinue = false;
        }
        // The check comes before the subtraction, so TotalTime can end just below 2 but no lower.
        if(TotalTime >= 2.0f && GameManager.Instance.CurrentMode == GameManager.GameMode.Regular) {
            TotalTime = TotalTime - decreaseSpeed;
        }
    }

    public static TimeManager instance {
        get {
            // Caches the first TimeManager that FindObjectOfType finds. A destroyed cached object
            // compares equal to null in Unity, so the search runs again in that case.
            if(timeManager == null) {
                timeManager = FindObjectOfType<TimeManager>();
            }
            return timeManager;
        }
    }

}
