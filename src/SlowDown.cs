/*
 * Pools slowdown pickups. Every instance joins a shared static list in Awake, hides itself in
 * Start, and is later placed and shown by Spawn. When the player touches one, it adds a slowdown
 * point, switches the game to slow-down mode, floats upward and is switched off a second later,
 * ready for reuse. Leaving the camera view also switches it off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlowDown : MonoBehaviour
{
    // List of slowdown points
    private static List<SlowDown> Slowdown;
    private bool isCollected;

    // Spawn locations
    private int spawnedPos;
    private int spawnedPath;

    // Local variables
    private bool onPath;
    private SpriteRenderer Path;
    private SpriteRenderer powerUp;

    public static SlowDown Spawn(Vector2 location, int pathNumber, int gemPosition)
    {
        // Loops through all instances, check the first one that is inactive and activate it
        foreach (SlowDown slow in Slowdown)
        {
            // The first inactive pickup is reused. When every pickup is active, Spawn returns null
            // and nothing appears.
            if (!slow.gameObject.activeSelf)
            {
                slow.transform.position = location;
                slow.isCollected = false;

                slow.spawnedPos = gemPosition;
                slow.spawnedPath = pathNumber;

                slow.transform.rotation = Quaternion.identity;
                slow.transform.localScale = Vector3.one;
                slow.gameObject.SetActive(true);
                // The animator plays the collect effect, so it is switched off again for a fresh
                // spawn.
                slow.gameObject.GetComponent<Animator>().enabled = false;

                return slow;
            }
        }

        return null;
    }

    /// <summary>
    /// Hides every active pickup at once. The return value is always null.
    /// </summary>
    public static SlowDown Disable()
    {
        foreach (SlowDown slow in Slowdown)
        {
            if (slow.gameObject.activeSelf)
            {
                slow.gameObject.SetActive(false);
            }
        }

        return null;
    }

    protected void Awake()
    {
        // Create the list
        if (Slowdown == null)
        {
            Slowdown = new List<SlowDown>();
        }

        // Add self into the list
        Slowdown.Add(this);
    }

    protected void OnBecameInvisible()
    {
        gameObject.SetActive(false);
    }

    protected void OnDestroy()
    {
        // Remove if off screen
        Slowdown.Remove(this);

        // Clear the list
        if (Slowdown.Count == 0)
        {
            Slowdown = null;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Deactivating here doesn't stop the rest of Start, so powerUp is still cached.
        gameObject.SetActive(false);
        powerUp = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        CheckCollect();
        CheckOnPath();
    }

    void CheckOnPath()
    {
        // A pickup on a path with an enabled renderer draws at order 2, and one off any path draws
        // at -2. Once it is collected, the order is left as it is.
        if (onPath && !isCollected)
        {
            if (Path != null)
            {
                if (Path.enabled)
                {
                    powerUp.sortingOrder = 2;
                }
            }
        }
        else if (!onPath && !isCollected)
        {
            powerUp.sortingOrder = -2;
        }
    }

    private void OnTriggerEnter2D(Collider2D otherCollider)
    {
        if (otherCollider.CompareTag("Player"))
        {
            PlayerManager.instance.SlowdownPoints += 1;
            Achievements.instance.CheckSlowdownPoints(PlayerManager.instance.SlowdownPoints);
            gameObject.GetComponent<Animator>().enabled = true;

            AudioManager.instance.PlaySound("PowerUp");
            isCollected = true;

            // isCollected stays true until WaitAndDisable clears it, so CheckCollect lifts the
            // pickup at 30 units per second for that one second.
            GameManager.Instance.ChangeGameMode(GameManager.GameMode.SlowDown);
            StartCoroutine(WaitAndDisable(1));
        }
    }

    private void OnTriggerStay2D(Collider2D otherCollider)
    {
        if (otherCollider.CompareTag("Path"))
        {
            onPath = true;
            // The path renderer comes from the touching collider's parent chain and is kept after
            // exit, so onPath alone tells whether it still applies.
            Path = otherCollider.GetComponentInParent<SpriteRenderer>();
        }
    }

    private void OnTriggerExit2D(Collider2D otherCollider)
    {
        if (otherCollider.CompareTag("Path"))
        {
            onPath = false;
        }
    }

    private void CheckCollect()
    {
        if (isCollected)
        {
            transform.Translate(Vector2.up * 30f * Time.deltaTime);
        }
    }

    private IEnumerator WaitAndDisable(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        gameObject.SetActive(false);
        isCollected = false;
    }
}
