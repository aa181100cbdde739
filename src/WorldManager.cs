/*
 * Turns the score, which other code writes through Score, into gameplay events. Each Gameplay
 * frame fires ChangeRotation and turns the ball when the score reaches the turn target. While
 * spawnPowerUP is set, the same frame also fires ChangeColour on each nonzero multiple of five,
 * Spawn at the star target, and SlowDown or TripMode at the trip-mode target. Firing a power-up
 * clears spawnPowerUP, which halts those three checks until GameManager's Normal event sets it
 * again and redraws the targets. Targets are matched with ==, so the score must step through each
 * value.
 */
using UnityEngine;

public class WorldManager : MonoBehaviour {
    static WorldManager worldManager;

    public delegate void RotationMode();
    public event RotationMode ChangeRotation;

    public delegate void ColourMode();
    public event ColourMode ChangeColour;

    public delegate void StarSpawn();
    public event StarSpawn Spawn;

    public delegate void PowerUp();
    public event PowerUp SlowDown;

    public event PowerUp TripMode;

    int scoreToTurn;
    int starToSpawn;
    int maxRange;
    int minRange;
    int slowDownToSpawn;
    int tripModeToSpawn;
    int score;

    bool changeColour = true;
    bool spawnStar = true;
    bool spawnPowerUP = true;

    /// <summary>
    /// Every target check compares against this value. A jump of more than one can pass over a
    /// target, which then waits for Normal to redraw it.
    /// </summary>
    public int Score {
        get { return score;  }
        set { score = value;  }
    }

    void Start() {
        maxRange = 2;
        minRange = 7;
        scoreToTurn = Random.Range(score + minRange , score + maxRange);
        // The int version of Random.Range excludes its upper bound, so the first star target is
        // score + 3, 4 or 5, and the first trip-mode target is score + 10 to 14.
        starToSpawn = Random.Range(score + 3, score + 6);
        slowDownToSpawn = Random.Range(score + 40, score + 50);
        tripModeToSpawn = Random.Range(score + 10, score + 15);

    }

    void OnEnable() {
        GameManager.Instance.Normal += Normal;
    }

    void Update() {
        if(GameManager.Instance.CurrentState == GameManager.GameState.Gameplay) {
            CheckTurn();
            if(spawnPowerUP) {
                CheckTileColour();
                CheckStarSpawn();
                CheckPowerUp();
            }            
        }
    }

    void CheckTurn() {
        if(score == scoreToTurn) {
            // Listeners run before the ball turns, and the next target is drawn from the score
            // that triggered this one.
            ChangeRotation();
            Ball.instance.ChangeRotation();
            scoreToTurn = Random.Range(score + minRange, score + maxRange);
        }
    }

    void CheckTileColour() {
        // Fires once per multiple of five. At 10, changeColour latches false so later frames at 10
        // don't fire again, and it is re-armed at 11.
        if(score % 5 == 0 && score != 0 && changeColour) {
            ChangeColour();
            changeColour = false;
        }else if(score % 5 != 0) {
            changeColour = true;
        }
    }

    void CheckStarSpawn() {
        // A star whose target matches the trip-mode target is skipped and not redrawn. The
        // power-up fires at that same score, and Normal draws a new star target once the power-up
        // ends.
        if(score == starToSpawn && spawnStar && starToSpawn != tripModeToSpawn) {
            // The target moves 3 to 5 points ahead before Spawn runs, so each target yields one
            // spawn.
            starToSpawn = Random.Range(score + 3, score + 6);
            Spawn();
            spawnStar = false;
        } else {
            spawnStar = true;
        }
    }

    void CheckPowerUp() {
        // One target serves both power-ups; RandomizePowerUp decides which fires at that score.
        if(score == tripModeToSpawn && spawnPowerUP) {
            tripModeToSpawn = Random.Range(score + 10, score + 15);
            RandomizePowerUp();
            spawnPowerUP = false;
        }
    }

    void RandomizePowerUp() {
        // Gives 0 to 99. The 50 even values select TripMode and the 50 odd values select SlowDown,
        // an even split.
        int randomPowerUp = Random.Range(0, 100);

        if(randomPowerUp % 2 == 0) {
            TripMode();
        } else {
            SlowDown();
        }
        
    }

    void Normal() {
        spawnPowerUP = true;
        scoreToTurn = Random.Range(score + minRange, score + maxRange);
        // The targets are checked with ==, so a target the score passed during the pause would
        // never match. That is why the star and trip-mode targets are drawn again from the current
        // score.
        starToSpawn = Random.Range(score + 3, score + 6);
        tripModeToSpawn = Random.Range(score + 10, score + 15);
    }

    public static WorldManager instance {
        get {
            if(worldManager == null) {
                // Looks up the WorldManager lazily and caches it. Because Unity treats a destroyed
                // object as null, the lookup runs again after the cached one is destroyed.
                worldManager = FindObjectOfType<WorldManager>();
            }
            return worldManager;
        }
    }
}
