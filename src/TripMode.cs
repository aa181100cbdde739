/*
 * Pools trip-mode pickups in the same way the star pool works: each instance joins a shared list
 * in Awake and hides itself in Start, and Spawn reuses the first inactive one. When a Player
 * collider touches a pickup, it adds one to the player's OverloadPoints, has Achievements check
 * the new count, plays its sound, switches the game into TripMode, and floats up until a
 * one-second coroutine deactivates it. Leaving every camera's view also deactivates it. Path
 * overlap decides whether it draws in front of or behind the path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TripMode : MonoBehaviour {

    /// <summary>
    /// This list is null before the first Awake and again after the last OnDestroy, and Spawn and
    /// Disable iterate it directly.
    /// </summary>
    static List<TripMode> Tripmode;
    private bool isCollected;
    int spawnedPos;
    int spawnedPath;
    bool onPath;

    SpriteRenderer Path;
    SpriteRenderer powerUp;

    /// <summary>
    /// Returns the first inactive pickup after resetting its position, rotation, scale and
    /// collected flag, or null when all of them are active.
    /// </summary>
    public static TripMode Spawn(Vector3 location, int pathNumber, int gemPosition) {
        foreach(var t in Tripmode) {
            if(!t.gameObject.activeSelf) {
                t.transform.position = location;
                t.isCollected = false;
                t.spawnedPos = gemPosition;
                t.spawnedPath = pathNumber;
                t.transform.rotation = Quaternion.identity;
                t.transform.localScale = Vector3.one;
                t.gameObject.SetActive(true);
                t.gameObject.GetComponent<Animator>().enabled = false;
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Turns off every active pickup at once and always returns null.
    /// </summary>
    public static TripMode Disable() {
        foreach(var t in Tripmode) {
            if(t.gameObject.activeSelf) {
                t.gameObject.SetActive(false);
            }
        }
        return null;
    }

    protected void Awake() {
        if(Tripmode == null) {
            Tripmode = new List<TripMode>();
        }
        Tripmode.Add(this);
    }

    /// <summary>
    /// Returns the pickup to the pool once it is off screen, whether or not it was collected.
    /// </summary>
    protected void OnBecameInvisible() {
        gameObject.SetActive(false);
    }

    protected void OnDestroy() {
        Tripmode.Remove(this);
        if(Tripmode.Count == 0) {
            Tripmode = null;
        }
    }

    // Start is called before the first frame update
    void Start() {
        // Start runs on first activation, so a new pickup goes straight back to the pool. The
        // SpriteRenderer is still cached because the method keeps running after SetActive(false).
        gameObject.SetActive(false);
        powerUp = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update() {        
        CheckCollect();
        CheckOnPath();
    }

    /// <summary>
    /// Sorting order 2 needs both an overlap and an enabled path sprite, and -2 applies only when
    /// there is no overlap. A collected pickup keeps whatever order it had.
    /// </summary>
    void CheckOnPath() {
        if(onPath && !isCollected) {
            if(Path != null && Path.enabled) {
                powerUp.sortingOrder = 2;
            }
        } else if(!onPath && !isCollected) {
            powerUp.sortingOrder = -2;
        }
    }

    /// <summary>
    /// Achievements sees the count after the increment, so the first pickup reports 1. The mode
    /// change is requested right away, while the pickup itself lingers for one more second.
    /// </summary>
    void OnTriggerEnter2D(Collider2D otherCollider) {
        if(otherCollider.CompareTag("Player")) {
            PlayerManager.instance.OverloadPoints++;
            Achievements.instance.CheckOverloadPoints(PlayerManager.instance.OverloadPoints);
            gameObject.GetComponent<Animator>().enabled = true;
            AudioManager.instance.PlaySound("TripMode");
            isCollected = true;
            GameManager.Instance.ChangeGameMode(GameManager.GameMode.TripMode);
            StartCoroutine(WaitAndDisable(1.0f));
        }
    }

    /// <summary>
    /// Path is refreshed on each physics step of an overlap, taking the SpriteRenderer from the
    /// path collider's object or its nearest parent.
    /// </summary>
    void OnTriggerStay2D(Collider2D otherCollider) {
        if(otherCollider.CompareTag("Path")) {
            onPath = true;
            Path = otherCollider.GetComponentInParent<SpriteRenderer>();
        }
    }

    void OnTriggerExit2D(Collider2D otherCollider) {
        if(otherCollider.CompareTag("Path")) {
            onPath = false;
        }
    }

    void CheckCollect() {
        if(isCollected) {
            // Rises 30 units per second after collection, about 30 units before the coroutine
            // hides it.
            transform.Translate(Vector2.up * 30.0f * Time.deltaTime);
        }
    }

    /// <summary>
    /// Resets isCollected after hiding, so a pickup that is later reused starts uncollected.
    /// </summary>
    IEnumerator WaitAndDisable(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        gameObject.SetActive(false);
        isCollected = false;
    }
}
