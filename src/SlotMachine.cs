/*
 * Picks a random gift, either a ball or a music track, and grants it each time Toss is called;
 * OpenGift shows it later. The number of earlier spins decides the pool: the first spin gives an
 * epic ball, the second a track, and later spins mostly give normal or special balls, with a turn
 * for an epic ball or track every leastProb spins. A grant updates the counters, writes them to
 * PlayerManager and sets the fields that OpenGift reads to spawn the matching prefab.
 */
using UnityEngine;

public class SlotMachine : MonoBehaviour
{
    // Singleton cache
    private static SlotMachine slotMachine;

    // Scene references
    public SpriteRenderer[] GiftBall;

    // Local variables
    private GameObject gift;

    // Gift values
    private int normal;
    private int special;
    private int epic;
    private int tracks;

    // Gift counter
    private int timesSlotted;

    // Gift unlock
    private int ballUnlocked;
    private int tracksUnlocked;

    // Unlocked counter
    private int normalUnlocked;
    private int specialUnlocked;
    private int epicUnlocked;
    private int trackCount;

    // Toggle tracks/balls
    private bool isTracks;

    // Ball names
    private string ballCategory;

    // Gift colour
    private Color32[] GiftColor = new Color32[3];

    // Checker
    private int leastProb;

    private void Start()
    {
        // Counters start from PlayerManager's saved totals. Each grant adds to the local copy and
        // writes it straight back.
        timesSlotted = PlayerManager.instance.TimesSlotted;

        normalUnlocked = PlayerManager.instance.NormalBalls;
        specialUnlocked = PlayerManager.instance.SpecialBalls;
        epicUnlocked = PlayerManager.instance.EpicBalls;
        trackCount = PlayerManager.instance.TracksCount;

        GiftColor[0] = new Color32(255, 75, 198, 255);
        GiftColor[1] = new Color32(251, 235, 15, 255);
        GiftColor[2] = new Color32(26, 255, 208, 255);
    }
    
    public void Toss()
    {
        // Random.Range leaves out its upper bound, so normal falls in 1 to 16, special in 17 to
        // 28, epic in 29 to 37 and tracks in 0 to 10.
        normal = Random.Range(1, 17);
        special = Random.Range(17, 29);
        epic = Random.Range(29, 38);
        tracks = Random.Range(0, 11);
        isTracks = false;

        ChangeGiftColour();

        // Premium spins offer an epic ball or a track every 6th spin instead of every 7th.
        if (HUDManager.instance.PremiumSpin)
        {
            leastProb = 6;
        }
        else
        {
            leastProb = 7;
        }

        // From 47 spins on, neither branch runs, so Toss grants nothing.
        if (timesSlotted < 2)
        {
            OnStart();
        }
        else if (timesSlotted < 47)
        {
            PostStart();
        }
    }

    private void OnStart()
    {
        // Rerolls inside the unlock methods call Toss again with the same spin count, so spin 0
        // keeps trying epic balls until one is granted.
        if (timesSlotted == 0)
        {
            UnlockEpic();
        }
        else
        {
            UnlockTracks();
        }
    }

    private void PostStart()
    {
        // With leastProb at 7, spins 7, 14 and 21 go to epic or music. Spins 2 to 6 and every
        // count that isn't a multiple of 7 go to normal or special.
        if (timesSlotted >= leastProb)
        {
            // When the spin count is a multiple of leastProb, epic or music is offered unless both
            // pools count as full. trackCount leaves out the free track 0, so 10 fills its pool.
            if (timesSlotted % leastProb == 0)
            {
                if ((epicUnlocked == 9) && (trackCount >= 10))
                {
                    RandomNormalAndSpecial();
                }
                else
                {
                    RandomEpicAndMusic();
                }
            }
            else
            {
                RandomNormalAndSpecial();
            }
        }
        else
        {
            RandomNormalAndSpecial();
        }
    }

    private void UnlockNormal()
    {
        // A candidate is granted only while its lock object is active. Otherwise Toss rolls every
        // pool and the gift colour again.
        if (LockSystem.instance.Locks[normal].activeSelf)
        {
            ballUnlocked = normal;
            normalUnlocked += 1;
            timesSlotted += 1;

            PlayerManager.instance.TimesSlotted = timesSlotted;
            PlayerManager.instance.NormalBalls = normalUnlocked;
            PlayerPrefs.SetInt("Slotted", 1);

            PlayerManager.instance.UnlockedBalls(ballUnlocked);
            ballCategory = "COMMON";
        }
        else
        {
            Toss();
        }
    }

    private void UnlockSpecial()
    {
        if (LockSystem.instance.Locks[special].activeSelf)
        {
            ballUnlocked = special;
            specialUnlocked += 1;
            timesSlotted += 1;

            PlayerManager.instance.TimesSlotted = timesSlotted;
            PlayerManager.instance.SpecialBalls = specialUnlocked;
            PlayerPrefs.SetInt("Slotted", 1);

            PlayerManager.instance.UnlockedBalls(ballUnlocked);
            ballCategory = "SPECIAL!";

        }
        else
        {
            Toss();
        }
    }

    private void UnlockEpic()
    {
        if (LockSystem.instance.Locks[epic].activeSelf)
        {
            ballUnlocked = epic;
            epicUnlocked += 1;
            timesSlotted += 1;

            PlayerManager.instance.TimesSlotted = timesSlotted;
            PlayerManager.instance.EpicBalls = epicUnlocked;
            PlayerPrefs.SetInt("Slotted", 1);

            PlayerManager.instance.UnlockedBalls(ballUnlocked);
            ballCategory = "EPIC!!";
        }
        else
        {
            Toss();
        }
    }

    private void UnlockTracks()
    {
        // Tracks are checked against the music locks. ballCategory takes the clip name, so the
        // same display call shows the track title.
        if (LockSystem.instance.MusicLocks[tracks].activeSelf)
        {
            isTracks = true;

            tracksUnlocked = tracks;

            trackCount += 1;
            timesSlotted += 1;

            PlayerManager.instance.TimesSlotted = timesSlotted;
            PlayerManager.instance.TracksCount = trackCount;
            PlayerPrefs.SetInt("Slotted", 1);

            PlayerManager.instance.UnlockedTracks(tracks);
            ballCategory = AudioManager.instance.musicClips[tracks].name;
        }
        else
        {
            Toss();
        }
    }

    private void RandomNormalAndSpecial()
    {
        // The values 0, 3, up to 99 are 34 of the 100, so a special ball is tried about a third of
        // the time and a normal ball otherwise.
        int check = Random.Range(0, 100);

        if (check % 3 == 0)
        {
            // A total of 12 special or 17 normal counts as a full pool. When both pools are full,
            // the choice passes to RandomEpicAndMusic, which can pass it back when its own pools
            // are full.
            if (specialUnlocked == 12)
            {
                if (normalUnlocked == 17)
                {
                    RandomEpicAndMusic();
                }
                else
                {
                    UnlockNormal();
                }
            }
            else
            {
                UnlockSpecial();
            }
        }
        else if (normalUnlocked == 17)
        {
            if (specialUnlocked == 12)
            {
                RandomEpicAndMusic();
            }
            else
            {
                UnlockSpecial();
            }
        }
        else
        {
            UnlockNormal();
        }
    }

    private void RandomEpicAndMusic()
    {
        int check = Random.Range(0, 100);

        // Uses the same one-in-three split: about a third of calls try a track first and the rest
        // try an epic ball. Each falls over to the other when its pool is full.
        if (check % 3 == 0)
        {
            if (trackCount >= 10)
            {
                if (epicUnlocked == 9)
                {
                    RandomNormalAndSpecial();
                }
                else
                {
                    UnlockEpic();
                }
            }
            else
            {
                UnlockTracks();
            }
        }
        else
        {
            if (epicUnlocked == 9)
            {
                if (trackCount >= 10)
                {
                    RandomNormalAndSpecial();
                }
                else
                {
                    UnlockTracks();
                }
            }
            else
            {
                UnlockEpic();
            }
        }
    }

    public void OpenGift()
    {
        // Both paths wait one second before spawning. The ball achievement check runs at once,
        // using the totals the grant already wrote.
        if (isTracks)
        {
            Invoke("SetTracks", 1f);
        }
        else
        {
            Invoke("SetBall", 1f);
            Achievements.instance.CheckBalls(PlayerManager.instance.NormalBalls,
                            PlayerManager.instance.SpecialBalls, PlayerManager.instance.EpicBalls);
        }
    }

    private void ChangeGiftColour()
    {
        // One of the three colours is applied to the first two GiftBall renderers, so the array
        // needs at least two entries.
        int randomColour = Random.Range(0, 3);

        for (int i = 0; i < 2; i++)
        {
            GiftBall[i].color = GiftColor[randomColour];
        }
    }

    private void SetBall()
    {
        // The prefab is looked up by ball index, so ball 31 loads "Prefab/Gifts/31".
        gift = Resources.Load<GameObject>("Prefab/Gifts/" + ballUnlocked);
        Instantiate(gift, gameObject.transform.position, gameObject.transform.rotation);

        HUDManager.instance.DisplayBallCategory(ballCategory);
        PlayerManager.instance.SetBallToPlay(ballUnlocked);
    }

    private void SetTracks()
    {
        // Track prefabs are numbered from one, so track 0 loads "Prefab/Gifts/Track1".
        gift = Resources.Load<GameObject>("Prefab/Gifts/Track" + (tracksUnlocked + 1));
        Instantiate(gift, gameObject.transform.position, gameObject.transform.rotation);

        AudioManager.instance.PlayMusic(tracks);

        PlayerManager.instance.MusicToPlay = tracks;
        HUDManager.instance.DisplayBallCategory(ballCategory);
    }

    public static SlotMachine instance
    {
        get
        {
            // The object is found in the scene on first access and then cached.
            if (slotMachine == null)
            {
                slotMachine = FindObjectOfType<SlotMachine>();
            }

            return slotMachine;
        }
    }
}
