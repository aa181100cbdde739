/*
 * Keeps the ball and music pickers in step with saved unlock flags and the player's current picks.
 * Awake shows each item or its lock overlay from the "Ball" + index and "Music" + index
 * PlayerPrefs flags. Start then marks the saved ball and plays and marks either the saved track or
 * a random unlocked one. Select methods store the pick in PlayerManager and make only that button
 * non-interactable. UnlockMusic and UnlockALL write the flags and refresh the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockSystem : MonoBehaviour
{
    /// <summary>
    /// CheckLock reads Locks at every index of Balls, so the two arrays pair up by index.
    /// </summary>
    public GameObject[] Balls;
    public GameObject[] Locks;

    /// <summary>
    /// Music and MusicLocks pair the same way, and an index here is also the track number passed to
    /// PlayMusic and the suffix of its "Music" key.
    /// </summary>
    public GameObject[] Music;
    public GameObject[] MusicLocks;

    private static LockSystem lockSystem;
    public static LockSystem instance //CREATE INSTANCE
    {
        get
        {
            if (lockSystem == null)
            {
                lockSystem = FindObjectOfType<LockSystem>();
            }
            return lockSystem;
        }
    }
    
    int trackUnlocked;

    /// <summary>
    /// Awake runs before Start, so the lock overlays already match the saved flags when
    /// RandomizeMusic tests MusicLocks[track].activeSelf.
    /// </summary>
    private void Awake()
    {
        CheckLock();
    }

    private void Start()
    {
        BallSelection();
    }

    public void Select(int Ball)
    {
        PlayerManager.instance.SetBallToPlay(Ball);
        Balls[Ball].GetComponent<Button>().interactable = false;

        for (int i = 0; i < Balls.Length; i++)
        {
            if (i != Ball)
            {
                Balls[i].GetComponent<Button>().interactable = true;
            }
        }
    }

    public void SelectMusic(int track)
    {
        AudioManager.instance.PlayMusic(track);

        PlayerManager.instance.MusicToPlay = track;

        Music[track].GetComponent<Button>().interactable = false;

        for (int i = 0; i < Music.Length; i++)
        {
            if (i != track)
            {
                Music[i].GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Does what SelectMusic does without calling PlayMusic, so the current track keeps playing.
    /// </summary>
    void HighlightMusic(int track)
    {
        PlayerManager.instance.MusicToPlay = track;

        Music[track].GetComponent<Button>().interactable = false;

        for (int i = 0; i < Music.Length; i++)
        {
            if (i != track)
            {
                Music[i].GetComponent<Button>().interactable = true;
            }
        }
    }

    public void UnlockMusic(int track)
    {
        // With fewer than 150 stars the call changes nothing.
        if (PlayerManager.instance.Star >= 150)
        {
            MusicLocks[track].SetActive(false);
            Music[track].SetActive(true);

            SelectMusic(track);

            PlayerManager.instance.DecreaseStar(150);
            PlayerManager.instance.TracksCount++;
            // The next MusicSelection keeps this bought track even in random mode, then clears the
            // flag.
            PlayerPrefs.SetInt("TrackUnlocked", 1);

            PlayerPrefs.SetInt("Music" + track, 1);
        }
    }


    void CheckLock()
    {
        // BALL LOCK/UNLOCK
        for (int i = 0; i < Balls.Length; i++)
        {
            // GetInt gives 0 for a key never saved, so only a stored 1 unlocks an item.
            int k = PlayerPrefs.GetInt("Ball" + i);
            if (k == 1)
            {
                Locks[i].SetActive(false);
                Balls[i].SetActive(true);
            }
            else
            {
                Locks[i].SetActive(true);
                Balls[i].SetActive(false);
            }
        }

        // MUSIC LOCK/UNLOCK
        for (int i = 0; i < Music.Length; i++)
        {
            int j = PlayerPrefs.GetInt("Music" + i);
            if (j == 1)
            {
                MusicLocks[i].SetActive(false);
                Music[i].SetActive(true);
            }
            else
            {
                MusicLocks[i].SetActive(true);
                Music[i].SetActive(false);
            }
        }
    }

    public void UnlockALL()
    {
        for (int i = 0; i < Balls.Length; i++) ///UNLOCK BALLS
        {
            PlayerManager.instance.UnlockedBalls(i);
        }

        // UNLOCK ALL MUSIC
        for (int i = 0; i < Music.Length; i++)
        {
            PlayerPrefs.SetInt("Music" + i, 1);
        }

        PlayerManager.instance.TimesSlotted = 47;
        PlayerManager.instance.allBallsUnlocked = true;
        PlayerManager.instance.NormalBalls = 17;
        PlayerManager.instance.SpecialBalls = 12;
        PlayerManager.instance.EpicBalls = 9;
        PlayerManager.instance.TracksCount = 11;
        
        PlayerPrefs.SetInt("UnlockGame", 1);
        PlayerPrefs.SetInt("RemoveAds", 1);
        
        HUDManager.instance.GetPrizeButton.interactable = false;
        HUDManager.instance.getPrizeText.color = Color.black;

        // Runs again so the music flags just written show at once.
        CheckLock();
        HUDManager.instance.CheckInAppAdsButton();
    }

    public void BallSelection()
    {
        int ball = PlayerManager.instance.BallToPlay;

        Select(ball);

        MusicSelection(); ///MUSIC SELECTION
    }

    void MusicSelection()
    {
        trackUnlocked = PlayerPrefs.GetInt("TrackUnlocked");

        int track = PlayerManager.instance.MusicToPlay; ///DEFAULT TRACK TO PLAY
        int isRandom = PlayerPrefs.GetInt("RandomMusic"); ///RANDOM OR NOT
        
        // Music starts only while isStart is set, and the flag is cleared after, so later calls
        // leave the playing track alone. In random mode with unlocked tracks nothing plays here;
        // RandomizeMusic plays through SelectMusic.
        if (isRandom == 0 || trackUnlocked == 1 || (isRandom == 1 && PlayerManager.instance.TracksCount == 0))
        {
            if (PlayerManager.instance.isStart)
            {
                AudioManager.instance.PlayMusic(track);
                PlayerManager.instance.isStart = false;
            }
        }
        
        if (isRandom == 0 || trackUnlocked == 1) ///IF RANDOM SONGS IS NOT ON OR TRACK IS UNLOCKED FROM UNLOCK BUTTON
        {
            HighlightMusic(track);
            HUDManager.instance.random.text = "RANDOM OFF";
            PlayerPrefs.SetInt("TrackUnlocked", 0);
        }
        else
        {
            // With TracksCount at 0 the saved track is marked instead of drawing a random one.
            if (PlayerManager.instance.TracksCount != 0)
                RandomizeMusic();
            else
            {
                HighlightMusic(track);
            }

            HUDManager.instance.random.text = "RANDOM ON";
        }
    }

    void RandomizeMusic()
    {
        // The integer Range leaves out its upper bound, giving 0 to 10, so MusicLocks needs at
        // least 11 entries. A roll equal to the current track or to a locked one draws again, so
        // with track 3 playing, a roll of 3 is thrown away; the recursion ends only on an
        // unlocked, different track.
        int track = Random.Range(0, 11);
        if (track == PlayerManager.instance.MusicToPlay)
        {
            RandomizeMusic();
            return;
        }
        else if (MusicLocks[track].activeSelf)
        {
            RandomizeMusic();
            return;
        }
        else
        {
            SelectMusic(track);
        }
    }
}
