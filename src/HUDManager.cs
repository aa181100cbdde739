/*
 * Drives the game's UI panels. It writes score, high score and star counts into paired Text
 * fields, where each field has a "_b" twin that gets the same text. Button handlers switch screens
 * on and off, and CheckBanners picks a post-game banner from the star count, RealTimeCounter.timer
 * and PlayerPrefs. Rewards are chained through Invoke: a handler sets a pending star amount, a
 * delayed method credits it through PlayerManager, and a further delayed method chooses the
 * follow-up banner. Audio and purchase toggles are stored as 0/1 ints in PlayerPrefs and reapplied
 * in Start.
 */
using UnityEngine;
using UnityEngine.UI;


public class HUDManager : MonoBehaviour
{
	private static HUDManager hudManager;

	public Text score;
	public Text scoreBoard;  //Score value on GameOverScreen
	public Text highScore;
	public Text best;   //Best Score On MainMenu Canvas
	public Text starGP;  //Star count on Gameplay
	public Text starGO;  //Star count on GameOverScreen
	public Text starMM; //Star Count on MainMenu
	public Text score_b;
	public Text scoreBoard_b;  //Score value on GameOverScreen
	public Text highScore_b;
	public Text best_b;   //Best Score On MainMenu Canvas
	public Text starGP_b;  //Star count on Gameplay
	public Text starGO_b;  //Star count on GameOverScreen
	public Text starMM_b; //Star Count on MainMenu
	public Text starGift; //Reward Stars after free gift
	public Text starGift_b; //Reward Stars after free gift
	public Text rewardStar; //Reward Star Count
	public Text rewardStar_b; //Reward Star Count
	public Text starLeft; //Stars left to unlock the new Ball
	public Text ball; //Ball Category Name
	public Text Ball_b; //Ball Category Name
	public Text random;
	public Text removeAds;
	public Text unlockGame1;
	public Text unlockGame2;
	public Text getPrizeText;
	public Text adstar;
	public Text adstar_b;

	public GameObject MainMenuScreen;
	public GameObject GamePlayScreen;
	public GameObject GameOverScreen;
	public GameObject selectionScreen;
	public GameObject settingsScreen;
	public GameObject rewardScreen;
	public GameObject tutorialScreen1;
	public GameObject tutorialScreen2;
	public GameObject RateScreen;
	public GameObject NotificationScreen;

	public GameObject freeGiftBanner;
	public GameObject giftTimeBanner;
	public GameObject watchAdBanner;
	public GameObject winPrizeBanner;
	public GameObject starsLeftBanner;
	public GameObject rateBanner;
	public GameObject newBest;
	public GameObject newBestUI;
	public GameObject continueBanner;
	public GameObject rewardStars;
	public GameObject DoubleReward;
	public GameObject giftBox;
	public GameObject slotMachine;
	public GameObject slotButton;
	public GameObject play;

	public GameObject SoundOn;
	public GameObject SoundOff;
	public GameObject MusicOn;
	public GameObject MusicOff;

	public Button giftBox_button;
	public Button removeAdsButton;
	public Button unlockGameButton;
	public Button GetPrizeButton;
	public Animator giftBoxAnim;
	public Animator slotMachineAnim;
	public bool PremiumSpin;
    public Canvas UI;

    /// <summary>
    /// Gift amount chosen in FreeGift and credited 0.5 s later by StarUpdate, so it must not change
    /// between the two calls.
    /// </summary>
    int randStarAmt;
	/// <summary>
	/// Ad reward amount rolled in the watch-ad branch of RewardStars; the double-reward branch
	/// reuses it, so the second grant equals the first.
	/// </summary>
	int adRandStarAmt;

	/// <summary>
	/// Looks up the scene's HUDManager with FindObjectOfType on first access and caches it; if none
	/// exists it returns null and searches again on every access.
	/// </summary>
	public static HUDManager instance
	{
		get
		{
			if (hudManager == null)
			{
				hudManager = FindObjectOfType<HUDManager>();
			}

			return hudManager;
		}
	}

	private void Start()
	{

		best.text = PlayerManager.instance.HighScore.ToString();
		best_b.text = PlayerManager.instance.HighScore.ToString();
        UpdateStar(PlayerManager.instance.Star);
		CheckAudioButton();
		// Audio and purchase buttons are restored from PlayerPrefs here, so the UI reflects the
		// previous session before any input.
		CheckInAppAdsButton();
	}

	public void UpdateScore(int Score)
	{
		score.text = Score.ToString();
		score_b.text = Score.ToString();
		scoreBoard.text = Score.ToString();
		scoreBoard_b.text = Score.ToString();
	}

	public void UpdateHighScore(int Score)
	{
		highScore.text = Score.ToString();
		highScore_b.text = Score.ToString();
	}

	public void EnableNewBest()
	{
		newBest.SetActive(true);
		newBestUI.SetActive(true);
	}

	public void DisplayBallCategory(string balls)
	{
		ball.text = balls;
		Ball_b.text = balls;
	}


	public void UpdateStar(int star)
	{
		starGP.text = star.ToString();
		starGP_b.text = star.ToString();
		starGO.text = star.ToString();
		starGO_b.text = star.ToString();
		starMM.text = star.ToString();
		starMM_b.text = star.ToString();
		rewardStar.text = star.ToString();
		rewardStar_b.text = star.ToString();
		// Shows stars still needed to reach 100, the same threshold CheckBanners and TossMachine
		// use; e.g. 73 stars shows "27".
		starLeft.text = (100 - star).ToString();
	}

	public void SelectionScreen(bool open)
	{
		if (open)
		{
			MainMenuScreen.SetActive(false);
			selectionScreen.SetActive(true);
		}
		else
		{
			// Closing restores the main menu in Menu state and the game-over screen in any other
			// state.
			if (GameManager.Instance.CurrentState == GameManager.GameState.Menu)
				MainMenuScreen.SetActive(true);
			else
				GameOverScreen.SetActive(true);
			selectionScreen.SetActive(false);
		}
	}

	public void SettingsScreen(bool open)
	{
		if (open)
		{
			MainMenuScreen.SetActive(false);
			settingsScreen.SetActive(true);
		}
		else
		{
			MainMenuScreen.SetActive(true);
			settingsScreen.SetActive(false);
		}
	}

	public void CheckBanners(int starCount)
	{
		// PlayerPrefs returns 0 for a key that was never stored, which keeps the watch-ad banner
		// eligible.
		int unlockGame = PlayerPrefs.GetInt("UnlockGame");
		if (starCount < 100)
		{
			if (RealTimeCounter.timer == true)
			{
				// The int overload of Random.Range excludes its max, so this yields 0..10. A roll
				// of 2 (1 in 11) shows gift-time, 4 or 6 (2 in 11) shows stars-left while balls
				// are locked, and each of the other eight values shows watch-ad when UnlockGame is
				// 0, otherwise gift-time.
				int random = Random.Range(0, 11);
				if (random == 2)
				{
					giftTimeBanner.SetActive(true);
				}
				else if (random == 4 || random == 6)
				{
					if (PlayerManager.instance.allBallsUnlocked == false)
					{
						starsLeftBanner.SetActive(true);
					}
					else
					{
						if (unlockGame == 0)
						{
							watchAdBanner.SetActive(true);
						}
						else
						{
							giftTimeBanner.SetActive(true);
						}
					}
				}
				else
				{
					if (unlockGame == 0)
					{
						watchAdBanner.SetActive(true);
					}
					else
					{
						giftTimeBanner.SetActive(true);
					}
				}
			}
			else
			{
				// With the timer flag cleared, the free gift is offered below 100 stars regardless
				// of the roll.
				freeGiftBanner.SetActive(true);
			}

		}
		else if (starCount >= 100)
		{
			// At 100+ stars with balls locked, win-prize shows when the timer is set or no slot
			// has been played. Only a used slot with the timer cleared falls back to the free
			// gift.
			if (PlayerManager.instance.allBallsUnlocked == false)
			{
				if (RealTimeCounter.timer == true)
				{
					winPrizeBanner.SetActive(true);
				}
				else if (RealTimeCounter.timer == false && PlayerManager.instance.TimesSlotted == 0)
				{
					winPrizeBanner.SetActive(true);
				}
				else if (RealTimeCounter.timer == false && PlayerManager.instance.TimesSlotted > 0)
				{
					freeGiftBanner.SetActive(true);
				}
			}
			else
			{
				if (RealTimeCounter.timer == true)
				{
					// With all balls unlocked, 4 or 6 forces gift-time; any other roll follows the
					// UnlockGame rule.
					int random = Random.Range(0, 11);
					if (random == 4 || random == 6)
					{
						giftTimeBanner.SetActive(true);
					}
					else
					{
						if (unlockGame == 0)
						{
							watchAdBanner.SetActive(true);
						}
						else
						{
							giftTimeBanner.SetActive(true);
						}
					}
				}
				else
				{
					freeGiftBanner.SetActive(true);
				}
			}
		}
	}

	public void ChangeRemoveAdsButton()
	{
		PlayerPrefs.SetInt("RemoveAds", 1);
		// Refreshing straight after saving disables the button in the same frame.
		CheckInAppAdsButton();

	}

	/// <summary>
	/// For each of UnlockGame and RemoveAds, a value of 0 (or a missing key) leaves its button
	/// interactable with white text; any other value disables it and turns the text black.
	/// </summary>
	public void CheckInAppAdsButton()
	{
		int remove = PlayerPrefs.GetInt("RemoveAds");
		int unlockgame = PlayerPrefs.GetInt("UnlockGame");

		if (unlockgame == 0)
		{
			unlockGameButton.interactable = true;
			unlockGame1.color = Color.white;
			unlockGame2.color = Color.white;
		}
		else
		{
			unlockGameButton.interactable = false;

			unlockGame1.color = Color.black;
			unlockGame2.color = Color.black;
		}

		if (remove == 0)
		{
			removeAdsButton.interactable = true;
			removeAds.color = Color.white;
		}
		else
		{
			removeAdsButton.interactable = false;
			removeAds.color = Color.black;
		}
	}



	public void Click()
	{
		AudioManager.instance.PlaySound("Click");
	}

	/// <summary>
	/// Two-phase slot handler. False starts the spin, charging 100 stars unless PremiumSpin was set
	/// by WinPrize(false), then hides the slot button and enables the animator. True plays the
	/// open-gift animation, has SlotMachine open the gift and reveals the play button 2 s later.
	/// </summary>
	public void TossMachine(bool isTossed)
	{
		if (isTossed == false)
		{
			AudioManager.instance.PlaySound("Prize");
			if (PremiumSpin == false)
			{
				PlayerManager.instance.DecreaseStar(100);
			}
			SlotMachine.instance.Toss();
			slotButton.SetActive(false);
			slotMachineAnim.enabled = true;

		}
		else
		{
			slotMachineAnim.SetBool("OpenGift", true);
			SlotMachine.instance.OpenGift();
			// Invoke finds the method by its string name, so this must match DisplayButton
			// exactly.
			Invoke("DisplayButton", 2f);
		}
	}

	void DisplayButton()
	{
		play.SetActive(true);
	}


	/// <summary>
	/// False opens the reward screen with the gift box ready. True locks the box, picks 100 stars
	/// when TimesSlotted is 0 and otherwise 40..59, shows "+amount" at once and credits it 0.5 s
	/// later in StarUpdate.
	/// </summary>
	public void FreeGift(bool isOpen)
	{
		if (isOpen == false)
		{
			GameOverScreen.SetActive(false);
			freeGiftBanner.SetActive(false);
			giftTimeBanner.SetActive(true);
			rewardScreen.SetActive(true);
			giftBox.SetActive(true);
			giftBox_button.interactable = true;
		}
		else
		{
			giftBox_button.interactable = false;

			if (PlayerManager.instance.TimesSlotted == 0)
			{
				randStarAmt = 100;
			}
			else
			{
				randStarAmt = Random.Range(40, 60);
			}
			starGift.text = "+" + randStarAmt.ToString();
			starGift_b.text = "+" + randStarAmt.ToString();
            Invoke("StarUpdate", 0.5f);
			giftBoxAnim.enabled = true;
		}
	}


	void StarUpdate()
	{
		AudioManager.instance.PlaySound("Gift");
		PlayerManager.instance.IncreaseStar(randStarAmt);
	}

	/// <summary>
	/// True only hides the game-over screen. False is the premium path: it sets PremiumSpin so
	/// TossMachine skips the 100-star charge, lowers volume to 0.3, destroys the current ball and
	/// hides the selection screen and slot button. Both paths then show the slot machine.
	/// </summary>
	public void WinPrize(bool isFree)
	{
		if (isFree == true)
		{
			GameOverScreen.SetActive(false);
		}
		else
		{
			PremiumSpin = true;
			AudioManager.instance.ChangeVolume(0.3f);
			Destroy(Ball.instance.gameObject);
			selectionScreen.SetActive(false);
			slotButton.SetActive(false);
		}
		rewardScreen.SetActive(true);
		slotMachine.SetActive(true);
	}

	/// <summary>
	/// True handles leaving the gift screen: a player who has never slotted and still has locked
	/// balls goes straight to the slot machine, and anyone else returns to game over. False handles
	/// leaving the slot screen: right after the first non-premium slot (TimesSlotted 1), the canvas
	/// is raised to sorting order 20 and the notification screen shows instead of loading GamePlay.
	/// </summary>
	public void Play(bool GiftScreen)
	{
		if (GiftScreen == true)
		{
			if (PlayerManager.instance.TimesSlotted == 0 && PlayerManager.instance.allBallsUnlocked == false)
			{
				giftBox.SetActive(false);
				slotMachine.SetActive(true);
			}
			else
			{
				GameOverScreen.SetActive(true);
				rewardScreen.SetActive(false);
				giftBox.SetActive(false);
				ScheduleNotification();
			}
		}
		else
		{
			if (PlayerManager.instance.TimesSlotted == 1 && PremiumSpin == false)
			{
                UI.sortingOrder = 20;
                rewardScreen.SetActive(false);
				NotificationScreen.SetActive(true);
			}
			else
			{
				MainController.SwitchScene("GamePlay");
			}
		}
	}

	/// <summary>
	/// Two-page tutorial. False advances page 1 to page 2, then closes page 2, clears isFirstTime
	/// and returns to the menu or gameplay screen by game state. If neither page is active, false
	/// does nothing.
	/// </summary>
	public void Tutorial(bool isOpen)
	{
		if (isOpen == true)
		{
			tutorialScreen1.SetActive(true);
			MainMenuScreen.SetActive(false);
			GamePlayScreen.SetActive(false);
		}
		else
		{
			if (tutorialScreen1.activeSelf == true)
			{
				tutorialScreen1.SetActive(false);
				tutorialScreen2.SetActive(true);
			}
			else if (tutorialScreen2.activeSelf == true)
			{
				tutorialScreen2.SetActive(false);
				PlayerManager.instance.isFirstTime = false;
				if (GameManager.Instance.CurrentState == GameManager.GameState.Menu)
				{
					MainMenuScreen.SetActive(true);
				}
				else
				{
					GamePlayScreen.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// The visible banner decides the branch. Watch-ad rolls 20..39 and credits it after 1.2 s.
	/// Double reuses that amount, so a roll of 25 grants 25 and then 25 more.
	/// </summary>
	public void RewardStars()
	{
		if (watchAdBanner.activeSelf == true)
		{
			adRandStarAmt = Random.Range(20, 40);
			adstar.text = "+" + adRandStarAmt.ToString();
			adstar_b.text = "+" + adRandStarAmt.ToString();
			watchAdBanner.SetActive(false);
			rewardStars.SetActive(true);
			Invoke("WatchAdStar", 1.2f);
		}
		else if (DoubleReward.activeSelf == true)
		{
			adstar.text = "+" + adRandStarAmt.ToString();
			adstar_b.text = "+" + adRandStarAmt.ToString();
			rewardStars.SetActive(true);
			DoubleReward.SetActive(false);
			starsLeftBanner.SetActive(false);
			Invoke("DoubleStar", 1.2f);

		}
	}

	void WatchAdStar()
	{
		AudioManager.instance.PlaySound("Gift");
		PlayerManager.instance.IncreaseStar(adRandStarAmt);
		// After crediting, AfterRewardAds chooses between the double-reward offer and the
		// win-prize banner.
		Invoke("AfterRewardAds", 1f);
	}

	void DoubleStar()
	{
		AudioManager.instance.PlaySound("Gift");
		PlayerManager.instance.IncreaseStar(adRandStarAmt);
		Invoke("AfterDoubleReward", 1f);
	}

	/// <summary>
	/// Under 100 stars it offers the double reward alongside the stars-left banner; otherwise it
	/// shows the win-prize banner.
	/// </summary>
	void AfterRewardAds()
	{
		if (PlayerManager.instance.Star < 100)
		{
			starsLeftBanner.SetActive(true);
			DoubleReward.SetActive(true);
			rewardStars.SetActive(false);
		}
		else
		{
			winPrizeBanner.SetActive(true);
		}
	}

	void AfterDoubleReward()
	{
		if (PlayerManager.instance.Star < 100)
		{
			starsLeftBanner.SetActive(true);
		}
		else
		{
			starsLeftBanner.SetActive(false);
			winPrizeBanner.SetActive(true);
		}
	}

	public void RestorePurchase()
	{

	}

	public void RandomMusicButton()
	{
		// The label text itself holds the toggle state; RandomMusic is stored as 1 for on and 0
		// for off.
		if (random.text == "RANDOM ON")
		{
			random.text = "RANDOM OFF";
			PlayerPrefs.SetInt("RandomMusic", 0);
		}
		else
		{
			random.text = "RANDOM ON";
			PlayerPrefs.SetInt("RandomMusic", 1);
		}
	}

	/// <summary>
	/// A true argument mutes: all three effect sources are muted, the icons swap and SoundMute is
	/// stored as 1.
	/// </summary>
	public void SoundButton(bool On)
	{
		if (On == true)
		{
			AudioManager.instance.sfxSource.mute = true;
			AudioManager.instance.ballSfx.mute = true;
			AudioManager.instance.menuSfx.mute = true;
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);

			PlayerPrefs.SetInt("SoundMute", 1);
		}
		else
		{
			AudioManager.instance.sfxSource.mute = false;
			AudioManager.instance.ballSfx.mute = false;
			AudioManager.instance.menuSfx.mute = false;
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);

			PlayerPrefs.SetInt("SoundMute", 0);
		}
	}

	/// <summary>
	/// Same convention as SoundButton: true mutes musicSource and stores MusicMute as 1.
	/// </summary>
	public void MusicButton(bool On)
	{
		if (On == true)
		{
			AudioManager.instance.musicSource.mute = true;
			MusicOn.SetActive(false);
			MusicOff.SetActive(true);

			PlayerPrefs.SetInt("MusicMute", 1);
		}
		else
		{
			AudioManager.instance.musicSource.mute = false;
			MusicOn.SetActive(true);
			MusicOff.SetActive(false);

			PlayerPrefs.SetInt("MusicMute", 0);
		}
	}

	/// <summary>
	/// Replays the saved values through the button handlers so mute flags and icons are restored
	/// together; missing keys read as 0, which means unmuted.
	/// </summary>
	void CheckAudioButton()
	{
		int sound = PlayerPrefs.GetInt("SoundMute");
		int music = PlayerPrefs.GetInt("MusicMute");

		if (sound == 0)
		{
			SoundButton(false);
		}
		else
		{
			SoundButton(true);
		}

		if (music == 0)
		{
			MusicButton(false);
		}
		else
		{
			MusicButton(true);
		}
	}

	/// <summary>
	/// Continuing costs 10 stars, resets the timer, sets Normal mode and Gameplay state and
	/// reapplies the current ball. Declining shows the radar, runs CheckXP and swaps the gameplay
	/// screen for game over.
	/// </summary>
	public void ContinueButton(bool isContinue)
	{
		if (isContinue == true)
		{
			PlayerManager.instance.DecreaseStar(10);
			TimeManager.instance.ResetTime();
			TimeManager.instance.isContinue = true;
			GameManager.Instance.ChangeGameMode(GameManager.GameMode.Normal);
			GameManager.Instance.ChangeGameState(GameManager.GameState.Gameplay);
			PlayerManager.instance.SetBallToPlay(PlayerManager.instance.BallToPlay);
			continueBanner.SetActive(false);
		}
		else
		{
			continueBanner.SetActive(false);
            GameManager.Instance.Radar.SetActive(true);
            PlayerManager.instance.CheckXP();
			GamePlayScreen.SetActive(false);
			GameOverScreen.SetActive(true);
		}
	}

	public void ScheduleNotification()
	{

	}

}
