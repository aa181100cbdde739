/*
 * Pools star pickups. Each instance adds itself to a shared static list in Awake and deactivates
 * itself in Start, and Spawn then reuses the first inactive star, resetting it at a given spot.
 * When a Player collider touches a star, the star adds one star to the player, plays its sound,
 * starts its animator and floats upward until a one-second coroutine deactivates it. A star also
 * deactivates once no camera renders it. While it is uncollected, overlapping a visible path puts
 * it in front, and otherwise it sorts behind.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarManager : MonoBehaviour {

    /// <summary>
    /// The first Awake creates this list and the last OnDestroy sets it back to null. Spawn and
    /// Disable iterate it, so at least one star must have woken before they are called.
    /// </summary>
    static List<StarManager> starManagers;
    private bool isCollected;
    int spawnedPos;
    int spawnedPath;
    bool onPath;

    SpriteRenderer Path;
    SpriteRenderer Star;

    /// <summary>
    /// Returns null when every pooled star is active, so callers must handle null. The animator is
    /// switched off so the collect animation waits until OnTriggerEnter2D enables it again.
    /// </summary>
    public static StarManager Spawn(Vector3 location, int pathNumber, int gemPosition) {
        foreach(var t in starManagers) {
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
    /// Deactivates every active pooled star and always returns null.
    /// </summary>
    public static StarManager Disable() {
        foreach(var t in starManagers) {
            if(t.gameObject.activeSelf) {
                t.gameObject.SetActive(false);
            }
        }
        return null;
    }

    protected void Awake() {
        if(starManagers == null) {
            starManagers = new List<StarManager>();
        }
        starManagers.Add(this);
    }

    /// <summary>
    /// Unity calls this once no camera renders the sprite, which returns the star to the pool for
    /// Spawn.
    /// </summary>
    protected void OnBecameInvisible() {
        gameObject.SetActive(false);
    }

    protected void OnDestroy() {
        starManagers.Remove(this);
        if(starManagers.Count == 0) {
            starManagers = null;
        }
    }

    // Start is called before the first frame update
    void Start() {
        // Hides a freshly created star until Spawn picks it. The renderer lookup below still runs
        // because the method continues after SetActive(false).
        gameObject.SetActive(false);
        Star = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update() {
        CheckStarCollect();
        CheckOnPath();
    }

    void CheckOnPath() {
        // Once a star is collected neither branch runs, so it keeps its last sorting order while
        // it floats away. If it is on a path whose sprite is disabled, the order is left
        // unchanged.
        if(onPath && !isCollected) {
            if(Path != null && Path.enabled) {
                Star.sortingOrder = 2;
            }
        } else if(!onPath && !isCollected) {
            Star.sortingOrder = -2;
        }
    }

    void OnTriggerEnter2D(Collider2D otherCollider) {
        if(otherCollider.CompareTag("Player")) {
            PlayerManager.instance.IncreaseStar(1);
            gameObject.GetComponent<Animator>().enabled = true;
            AudioManager.instance.PlaySound("Star");
            isCollected = true;
            StartCoroutine(WaitAndDisable(1.0f));
        }
    }

    void OnTriggerStay2D(Collider2D otherCollider) {
        // This runs on every physics step of an overlap, so Path tracks the SpriteRenderer on the
        // path collider's object or its nearest parent.
        if(otherCollider.CompareTag("Path")) {
            onPath = true;
            Path = otherCollider.GetComponentInParent<SpriteRenderer>();
        }
    }

    void OnTriggerExit2D(Collider2D otherCollider) {
        // Leaving any Path collider clears onPath, even while another path still overlaps; the
        // next OnTriggerStay2D sets it again.
        if(otherCollider.CompareTag("Path")) {
            onPath = false;
        }
    }

    void CheckStarCollect() {
        if(isCollected) {
            // Translate uses local space, which is world space here because Spawn resets rotation.
            // At 30 units per second, the one-second wait carries the star about 30 units up.
            transform.Translate(Vector2.up * 30.0f * Time.deltaTime);
        }
    }

    IEnumerator WaitAndDisable(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        gameObject.SetActive(false);
        isCollected = false;
    }
}
