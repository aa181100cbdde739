/*
 * Tracks the player's progress and settings. Most counters are properties that read or write
 * PlayerPrefs on each access, so they persist between sessions and nothing is cached, while the
 * current run's score is kept only in a field. One instance is found on first use and kept across
 * scene loads. Init resets a run, IncreaseScore and the star methods push new values to the HUD,
 * CheckXP updates game counts and the high score, and SetBallToPlay stores a choice and reloads
 * the ball sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
	private static PlayerManager playerManager;

	public int BallToPlay {
		set { PlayerPrefs.SetInt("BallToPlay", value); }
		get { return PlayerPrefs.GetInt("BallToPlay"); }
	}

	/// <summary>
	/// Run score kept in memory only; it is zeroed by Init and copied to HighScore by
	/// CheckHighScore when beaten.
	/// </summary>
	int score;

	public int Score {
		get { return score; }
	}

	public int HighScore {
		set { PlayerPrefs.SetInt("HighScore", value); }
		get { return PlayerPrefs.GetInt("HighScore"); }
	}

	public int Star {
		set { PlayerPrefs.SetInt("Star", value); }
		get { return PlayerPrefs.GetInt("Star"); }
	}

	public int TotalGamesPlayed {
		set { PlayerPrefs.SetInt("TotalGamesPlayed", value); }
		get { return PlayerPrefs.GetInt("TotalGamesPlayed"); }
	}

	public int GamesPlayed {
		set { PlayerPrefs.SetInt("GamesPlayed", value); }
		get { return PlayerPrefs.GetInt("GamesPlayed"); }
	}       
    
	public int NormalBalls {
		set { PlayerPrefs.SetInt("Normal", value); }
		get { return PlayerPrefs.GetInt("Normal"); }
	}

	public int SpecialBalls {
		set { PlayerPrefs.SetInt("Special", value); }
		get { return PlayerPrefs.GetInt("Special"); }
	}

	public int EpicBalls {
		set { PlayerPrefs.SetInt("Epic", value); }
		get { return PlayerPrefs.GetInt("Epic"); }
	}

	public int TimesSlotted {
		set {  PlayerPrefs.SetInt("TimesSlotted", value);  }
		get { return PlayerPrefs.GetInt("TimesSlotted"); }
	}

	public int OverloadPoints {
		set { PlayerPrefs.SetInt("Overload", value); }
		get { return PlayerPrefs.GetInt("Overload"); }
	}

	public int SlowdownPoints {
		set { PlayerPrefs.SetInt("SlowDown", value); }
		get { return PlayerPrefs.GetInt ("SlowDown"); }
	}


	public bool allBallsUnlocked;

	public int MusicToPlay {
		set { PlayerPrefs.SetInt("MusicToPlay", value); }
		get { return PlayerPrefs.GetInt("MusicToPlay"); }
	}

	public int TracksCount {
		set { PlayerPrefs.SetInt("TracksCount", value); }
		get { return PlayerPrefs.GetInt("TracksCount"); }
	}

	public int Rate {
		set { PlayerPrefs.SetInt("Rate", value); }
		get { return PlayerPrefs.GetInt("Rate"); }
	}

	/// <summary>
	/// Write-only; no getter reads this key back here.
	/// </summary>
	public string PrevTime {
		set { PlayerPrefs.SetString("lastSaveTime1", value); }
	}

	public bool isFirstTime;

    public bool isStart;

	/// <summary>
	/// Looks up the scene object on first use and caches it in the static field.
	/// </summary>
	public static PlayerManager instance {
		get {
			if (playerManager == null)
				playerManager = FindObjectOfType(typeof(PlayerManager)) as PlayerManager;
			return playerManager;
		}
	}

	void Awake ()
	{
		// Keeps the same object, and so the cached instance, alive across scene loads.
		DontDestroyOnLoad (gameObject);
		// Ball 0 and track 0 are marked unlocked on every launch, matching the "Ball"/"Music" +
		// index keys below, before LockSystem reads them in its Awake.
		PlayerPrefs.SetInt("Ball0", 1);
		PlayerPrefs.SetInt("Music0", 1);
	}

    void Start()
    {
        isStart = true;
    }

	public void Init ()
	{
		score = 0;

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts with one
		// normal ball.
		if (NormalBalls == 0)
			NormalBalls = 1;

		// At 47 or more slots, the prize button is disabled and its text turned black.
		if (TimesSlotted < 47)
			allBallsUnlocked = false;
		else {
			allBallsUnlocked = true;
			HUDManager.instance.GetPrizeButton.interactable = false;
			HUDManager.instance.getPrizeText.color = Color.black;
		}

		// Score was just zeroed, so a player with no recorded games is always flagged first-time.
		if (TotalGamesPlayed ==0){
			if (Score ==0)
				isFirstTime = true;
		}else
			isFirstTime = false;

	}

	public void IncreaseScore ()
	{
		score++;
		HUDManager.instance.UpdateScore (score);
		WorldManager.instance.Score = score;
		Achievements.instance.CheckHighScore (score);

		// Skipped while HighScore is 0, so a first-ever run never shows a new best. With HighScore
		// 10, the call that takes score to 11 and each later call show it.
		if (score > HighScore && HighScore != 0) {
			HUDManager.instance.EnableNewBest ();
		}
	}

	public void IncreaseStar (int amount)
	{
		Star += amount;
		HUDManager.instance.UpdateStar (Star);
	}

	public void DecreaseStar (int amount)
	{
		Star -= amount;
		HUDManager.instance.UpdateStar (Star);
	}

	public void CheckXP ()
	{
		// Game count is incremented first, so the banner check sees the new total: banners start
		// at the third finished game.
		CheckGameCount ();
		CheckHighScore ();

        if (TotalGamesPlayed > 2)
            HUDManager.instance.CheckBanners(Star);     
    }

	void CheckHighScore ()
    {
		// Saves and reports only a beaten score, but the HUD is refreshed either way.
		if (score > HighScore) {
			HighScore = score;
			SocialManager.instance.ReportScore (HighScore);
		}

		HUDManager.instance.UpdateHighScore (HighScore);
	}

	void CheckGameCount ()
	{
		GamesPlayed++;
        TotalGamesPlayed++;
		Achievements.instance.CheckGames (TotalGamesPlayed);

	}

	public void UnlockedBalls (int ball)
	{
		PlayerPrefs.SetInt ("Ball" + ball, 1);
	}

	public void UnlockedTracks (int track)
    {
		PlayerPrefs.SetInt ("Music" + track, 1);
	}

	public void SetBallToPlay (int ball)
	{
		// Saved before the state checks, so the choice persists whether or not the sprite is
		// reloaded.
		this.BallToPlay = ball;
            
		if (GameManager.Instance.CurrentState == GameManager.GameState.PreGame) {                   

            // With the selection screen hidden, both PremiumSpin branches load the ball without
            // destroying the current one.
            if (!HUDManager.instance.selectionScreen.activeSelf ){
                if(!HUDManager.instance.PremiumSpin)
					SpriteManager.instance.LoadBall (BallToPlay);
				else if(HUDManager.instance.PremiumSpin)
					SpriteManager.instance.LoadBall (BallToPlay);
			} else if(HUDManager.instance.selectionScreen.activeSelf){
				DestroyObject(Ball.instance.gameObject);
				SpriteManager.instance.LoadBall (BallToPlay);
			}
            
		} else if (GameManager.Instance.CurrentState == GameManager.GameState.Gameplay) {

			DestroyObject(Ball.instance.gameObject);
			SpriteManager.instance.LoadBall (BallToPlay);

		}else{
			// Only outside PreGame and Gameplay is a missing ball instance tolerated.
			if (Ball.instance != null)
				DestroyObject(Ball.instance.gameObject);
			SpriteManager.instance.LoadBall (BallToPlay);
        }
	}


}
