/*
 * Themes the play field to match the chosen ball. Awake caches the renderer and animator of each
 * background tile and path object. LoadBall spawns the ball, then CheckTiles runs animated tiles
 * for ball indices of 29 and up or assigns static sprites for lower ones. It also listens for the
 * game's normal and slow-down events and sets the speed of the running animators to match.
 */
using UnityEngine;

public class SpriteManager : MonoBehaviour
{   
    // Singleton cache
    private static SpriteManager spriteManager;

    // Scene references
    public GameObject[] background;
    public GameObject[] path;
    public SpriteRenderer[] Grid;

    // Local variables
    private GameObject ball;

    // Current sprite
    private Sprite currentTile;
    private Sprite currentPath;

    // Sprites
    private SpriteRenderer[] tiles;
    private SpriteRenderer[] paths;

    // Animators
    private Animator[] tilesAnim;
    private Animator[] pathsAnim;

    private void Awake()
    {
        // Tiles or paths
        tiles = new SpriteRenderer[81];
        tilesAnim = new Animator[81];

        paths = new SpriteRenderer[6];
        pathsAnim = new Animator[6];

        // Allocate background and path
        for (int i = 0; i < background.Length; i++)
        {
            tiles[i] = background[i].GetComponent<SpriteRenderer>();
            tilesAnim[i] = background[i].GetComponent<Animator>();
        }

        for (int i = 0; i < path.Length; i++)
        {
            paths[i] = path[i].GetComponent<SpriteRenderer>();
            pathsAnim[i] = path[i].GetComponent<Animator>();
        }
    }

    private void OnEnable()
    {
        // The handlers change only animators that are enabled, so static themes are left alone.
        GameManager.Instance.Normal += NormalAnim;
        GameManager.Instance.SlowDown += SlowAnim;
    }

    public void LoadBall(int ballToPlay)
    {
        // Load the sprite
        if (!HUDManager.instance.PremiumSpin)
        {
            ball = Resources.Load<GameObject>("Prefab/Balls/" + ballToPlay);
            Instantiate(ball, paths[4].transform.position, gameObject.transform.rotation);
        }
        CheckTiles(ballToPlay);
    }

    private void CheckTiles(int ballToPlay)
    {
        // For example, ball 31 sets "Tile" and "Path" to 31 on every animator and enables them,
        // while ball 12 disables them and uses sprites instead.
        if (ballToPlay >= 29)
        {
            for (int i = 0; i < tilesAnim.Length; i++)
            {
                tilesAnim[i].SetInteger("Tile", ballToPlay);
                tilesAnim[i].enabled = true;
            }

            for (int i = 0; i < path.Length; i++)
            {
                pathsAnim[i].SetInteger("Path", ballToPlay);
                pathsAnim[i].enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < tilesAnim.Length; i++)
            {
                tilesAnim[i].enabled = false;
                // LoadTiles sets every tile and path sprite, so calling it once per slot gives the
                // same result as a single call.
                LoadTiles(ballToPlay);
            }

            for (int i = 0; i < path.Length; i++)
            {
                pathsAnim[i].enabled = false;
            }
        }
    }

    private void LoadTiles(int ballToPlay)
    {
        // Balls 17 to 19, 23 and 27 have their own sprites, loaded by index such as
        // "Sprites/Tiles/Tile_19". Every other ball uses Tile_1 for both tiles and paths.
        if ((ballToPlay >= 17 && ballToPlay <= 19) || (ballToPlay == 23) || (ballToPlay == 27))
        {
            currentTile = Resources.Load<Sprite>("Sprites/Tiles/Tile_" + ballToPlay);

            // Different path from tiles
            LoadPath(ballToPlay);

            for (int i = 0; i < tiles.Length; i++)
            {
                tiles[i].sprite = currentTile;
            }

            for (int i = 0; i < path.Length; i++)
            {
                paths[i].sprite = currentPath;
            }
        }
        else
        {
            currentTile = Resources.Load<Sprite>("Sprites/Tiles/Tile_1");

            for (int i = 0; i < tiles.Length; i++)
            {
                tiles[i].sprite = currentTile;
            }

            for (int i = 0; i < path.Length; i++)
            {
                paths[i].sprite = currentTile;
            }
        }
    }

    private void LoadPath(int ballToPlay)
    {
        // Balls 18 and 27 use a separate path sprite with a "w" suffix, such as "Tile_27w". The
        // other themed balls reuse their tile sprite.
        if (ballToPlay == 18 || ballToPlay == 27)
        {          
            currentPath = Resources.Load<Sprite>("Sprites/Tiles/Tile_" + ballToPlay + "w");
        }
        else
        {
            currentPath = Resources.Load<Sprite>("Sprites/Tiles/Tile_" + ballToPlay);
        }
    }

    private void ChangeGrid(int ballToPlay)
    {
        // Only ball 32 changes the grid, turning every grid renderer white.
        if (ballToPlay == 32)
        {
            for (int  i = 0; i < Grid.Length; i++)
            {
                Grid[i].color = Color.white;
            }
        }
    }

    void SlowAnim()
    {
        for (int i = 0; i < tilesAnim.Length; i++)
        {
            if (tilesAnim[i].enabled)
            {
                // During slow-down, running tile animations play at 0.3 of normal speed, and
                // NormalAnim sets them back to 1.
                tilesAnim[i].speed = 0.3f;
            }
        }

        for (int i = 0; i < pathsAnim.Length; i++)
        {
            if (pathsAnim[i].enabled)
            {
                pathsAnim[i].speed = 0.3f;
            }
        }
    }

    void NormalAnim()
    {
        for (int i = 0; i < tilesAnim.Length; i++)
        {
            if (tilesAnim[i].enabled)
            {
                tilesAnim[i].speed = 1f;
            }
        }

        for (int i = 0; i < pathsAnim.Length; i++)
        {
            if (pathsAnim[i].enabled)
            {
                pathsAnim[i].speed = 1f;
            }
        }
    }

    public static SpriteManager instance
    {
        get
        {
            if (spriteManager == null)
            {
                spriteManager = FindObjectOfType<SpriteManager>();
            }
            return spriteManager;
        }
    }
}
