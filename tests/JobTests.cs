/*
 * Plays the game through the host's scene, one test per job: each launches with chosen saved keys,
 * drives the game by clicks, taps and waits, and checks the HUD, the saved data and the stub
 * services. Every test relies on GameTest's constructor for a fresh start and a fixed random seed.
 * Tests run one at a time because the engine, saved data, store account and sign-in are static and
 * shared. A click that cannot happen comes back as a message, and some tests expect that message
 * on purpose, such as for a hidden or greyed-out button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job the game does, played through the host's scene.
/// </summary>
public class JobTests : GameTest
{
	[Fact]
	public void LaunchShowsTheSavedGame()
	{
		Launch(("HighScore", 12), ("Star", 70), ("SoundMute", 1), ("RemoveAds", 1), ("Ball5", 1), ("BallToPlay", 5), ("Music3", 1), ("MusicToPlay", 3));

		Assert.True(Hud.MainMenuScreen.activeSelf);
		Assert.Equal("12", Hud.best.text);
		Assert.All(new[] { Hud.starMM, Hud.starMM_b, Hud.starGP, Hud.starGO, Hud.rewardStar }, t => Assert.Equal("70", t.text));
		// A spin costs 100 stars, as the slot-machine tests show, so the 70 saved stars leave 30.
		Assert.Equal("30", Hud.starLeft.text);
		Assert.True(Hud.SoundOff.activeSelf && !Hud.SoundOn.activeSelf && Hud.MusicOn.activeSelf);
		Assert.False(Hud.removeAdsButton.interactable);
		Assert.True(Hud.unlockGameButton.interactable);
		Assert.False(LockSystem.instance.Locks[5].activeSelf);
		Assert.True(LockSystem.instance.Locks[6].activeSelf);
		Assert.False(LockSystem.instance.MusicLocks[3].activeSelf);
		// Single also proves that loading the saved ball left no second ball in the scene.
		Assert.Equal("Ball5(Clone)", Assert.Single(Engine.FindAll<Ball>()).name);
		Assert.Equal(SpriteManager.instance.path[4].transform.position, Ball.instance.transform.position);
		// Track names run one above their saved index: MusicToPlay 3 plays Track4.
		Assert.Equal("Track4", AudioManager.instance.musicSource.clip.name);
		// The saved best is reported to the board at launch, so the stub holds 12 before any game
		// is played.
		Assert.Equal(12, PlayGamesPlatform.Instance.bestScores["YOUR_LEADERBOARD_ID"]);
	}

	[Fact]
	public void FirstGameOpensTheTutorialBeforeTheTimer()
	{
		Launch();
		Click("Play");

		Assert.False(Hud.MainMenuScreen.activeSelf);
		Assert.True(Hud.tutorialScreen1.activeSelf);
		// Only the lane to tap at has its sprite shown.
		Assert.Single(PathManager.Instance.paths, p => p.GetComponent<SpriteRenderer>().enabled);
		// Seven seconds, past the six-second tile timer, bring no burst, so the timer does not run
		// while the tutorial screen is up.
		Host.Wait(7);
		Assert.False(Hud.continueBanner.activeSelf);
		Click("Next");
		Assert.True(Hud.tutorialScreen2.activeSelf);
		Click("Next");
		Assert.True(Hud.GamePlayScreen.activeSelf);
		// 6.1 s is just past the timer, which TheTileTimerBurstsTheBall brackets between 5.9 and
		// 6.1 s.
		Host.Wait(6.1f);
		Assert.True(Hud.continueBanner.activeSelf);
	}

	[Fact]
	public void TappingAtTheShownLaneScores()
	{
		Launch(("TotalGamesPlayed", 1), ("HighScore", 2));
		Click("Play");
		Score(2);
		// Two points only equal the saved best of 2, which is not yet a new best; the third point
		// beats it.
		Assert.False(Hud.newBest.activeSelf);
		Score(1);

		Assert.Equal("3", Hud.score.text);
		Assert.Equal("3", Hud.scoreBoard.text);
		Assert.True(Hud.newBest.activeSelf);
		Assert.Single(PathManager.Instance.paths, p => p.GetComponent<SpriteRenderer>().enabled);
		// Ten points in all. The stub records an achievement only when it is reported at 100 %, so
		// the next check proves a full unlock.
		Score(7);
		Assert.Contains("CgkI_o7GqLgKEAIQAg", PlayGamesPlatform.Instance.achievements);
		Burst();
		Assert.Equal(GameManager.GameState.GameOver, GameManager.Instance.CurrentState);
	}

	[Fact]
	public void TheTileTimerBurstsTheBall()
	{
		Launch(("TotalGamesPlayed", 1));
		Click("Play");
		// The two waits bracket the tile timer: nothing at 5.9 s, a burst by 6.1 s.
		Host.Wait(5.9f);
		Assert.False(Hud.continueBanner.activeSelf);
		Host.Wait(0.2f);

		Assert.True(Hud.continueBanner.activeSelf);
		Assert.Equal(Ball.BallState.Burst, Ball.instance.currentBallState);
		Color32 tile = SpriteManager.instance.path[4].GetComponent<SpriteRenderer>().color;
		// Both sides go through Color32, which rounds each channel to a byte, so the burst tile
		// need only match the background to within 1/255.
		Assert.Equal((Color32)BackgroundManager.instance.background.color, tile);
	}

	[Fact]
	public void WorldEventsHappenWhilePlaying()
	{
		Launch(("TotalGamesPlayed", 1));
		Click("Play");
		var firstColour = BackgroundManager.instance.background.color;
		var modes = new HashSet<GameManager.GameMode>();
		var turns = new HashSet<int>();
		bool bothPowerUps = false, colourChanged = false;
		// Runs for at most 20000 frames and stops once both power-up modes have been seen and the
		// mode is Normal again. The loop taps only when the ball is idle and faces the shown lane,
		// so the game is never lost on purpose.
		for (int frame = 0; frame < 20000 && !(bothPowerUps && GameManager.Instance.CurrentMode == GameManager.GameMode.Normal); frame++)
		{
			int facing = Host.Facing;
			if (facing == Host.ShownLane && Ball.instance.currentBallState == Ball.BallState.Idle) Host.Tap();
			else Engine.Frame(Host.FrameTime);
			// Lanes are counted mod 4, so the +4 keeps the difference positive: going from 3 to 0
			// gives 1 and from 0 to 3 gives 3. Seeing both shows that the ball turned both ways.
			turns.Add((Host.Facing - facing + 4) % 4);
			colourChanged |= BackgroundManager.instance.background.color != firstColour;
			modes.Add(GameManager.Instance.CurrentMode);
			bothPowerUps = modes.Contains(GameManager.GameMode.SlowDown) && modes.Contains(GameManager.GameMode.TripMode);
		}

		Assert.Equal(GameManager.GameState.Gameplay, GameManager.Instance.CurrentState);
		Assert.True(colourChanged);
		Assert.Contains(1, turns);
		Assert.Contains(3, turns);
		Assert.True(Player.Star > 0);
		Assert.Equal(Player.Star.ToString(), Hud.starGP.text);
		Assert.True(PlayerPrefs.GetInt("SlowDown") > 0 && PlayerPrefs.GetInt("Overload") > 0);
		Assert.Contains("CgkI_o7GqLgKEAIQJA", PlayGamesPlatform.Instance.achievements);
		Assert.Contains("CgkI_o7GqLgKEAIQLA", PlayGamesPlatform.Instance.achievements);
		Assert.Equal(GameManager.GameMode.Normal, GameManager.Instance.CurrentMode);
	}

	[Fact]
	public void ContinueCostsTenStarsAndDecliningEndsTheGame()
	{
		// Two games already played skip the tutorial. With 25 stars there is enough for one
		// continue.
		Launch(("TotalGamesPlayed", 2), ("Star", 25), ("HighScore", 1));
		Click("Play");
		Score(2);
		Burst();
		var burst = Ball.instance;
		Click("Continue");

		// The continue cost 10 of the 25 stars.
		Assert.Equal("15", Hud.starGP.text);
		Assert.True(burst == null);
		Assert.Equal(SpriteManager.instance.path[4].transform.position, Ball.instance.transform.position);
		Assert.Equal(GameManager.GameMode.Normal, GameManager.Instance.CurrentMode);
		// Seven seconds after the continue bring no burst, though the tile timer is about six
		// seconds.
		Host.Wait(7);
		Assert.False(Hud.continueBanner.activeSelf);
		Score(1);
		Burst();
		Click("NoThanks");

		Assert.True(GameManager.Instance.Radar.activeSelf);
		Assert.True(Hud.GameOverScreen.activeSelf);
		Assert.False(Hud.GamePlayScreen.activeSelf);
		// The game counts once, though it was continued: 2 saved plus 1 gives 3.
		Assert.Equal(3, PlayerPrefs.GetInt("TotalGamesPlayed"));
		// The score of 2 before the continue and 1 after it add up to 3, which beats the saved 1.
		Assert.Equal("3", Hud.highScore.text);
		Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(3, PlayGamesPlatform.Instance.bestScores["YOUR_LEADERBOARD_ID"]);
		// A game over shows exactly one of the five banners.
		Assert.Single(new[] { Hud.freeGiftBanner, Hud.giftTimeBanner, Hud.watchAdBanner, Hud.winPrizeBanner, Hud.starsLeftBanner }, b => b.activeSelf);
	}

	[Fact]
	public void TheFirstFreeGiftGives100StarsAndLeadsToTheSlotMachine()
	{
		Launch(("TotalGamesPlayed", 2));
		LoseGame();
		Assert.True(Hud.freeGiftBanner.activeSelf);
		Click("freeGiftBanner");
		Assert.False(Hud.GameOverScreen.activeSelf);
		// The play button of the gift screen stays hidden until the box is opened.
		Assert.Equal("GiftPlay is not shown", Host.Click("GiftPlay"));
		Click("giftBox");

		Assert.Equal("+100", Hud.starGift.text);
		Assert.Equal("giftBox is greyed out", Host.Click("giftBox"));
		Host.Wait(0.5f);
		Assert.Equal("100", Hud.starGO.text);
		// The prefix accepts 44:50 to 44:59, which leaves room for the time that passes between
		// taking the gift and this check.
		Assert.StartsWith("FREE GIFT in 44:5", UnityEngine.Object.FindObjectOfType<RealTimeCounter>().giftTime.text);
		Click("GiftPlay");
		Assert.True(Hud.slotMachine.activeInHierarchy);
		Assert.False(Hud.giftBox.activeSelf);
	}

	[Fact]
	public void WatchingAnAdGivesStarsTwice()
	{
		// The gift counts as just taken, so the free-gift banner is not offered and the other
		// banners can appear.
		GiftTaken(TimeSpan.Zero);
		Launch(("TotalGamesPlayed", 2), ("Star", 50));
		LoseGame();
		// Which banner a game over shows depends on the seeded random numbers, so this replays up
		// to ten lost games until the watch-ad banner appears.
		for (int game = 0; !Hud.watchAdBanner.activeSelf; game++)
		{
			Assert.True(game < 10, "no watch-ad banner");
			Click("Replay");
			LoseGame();
		}
		Click("watchAdBanner");
		Host.Wait(1.3f);

		int reward = int.Parse(Hud.adstar.text.TrimStart('+'));
		Assert.InRange(reward, 20, 39);
		Assert.Equal(50 + reward, Player.Star);
		Host.Wait(1.1f);
		Assert.True(Hud.DoubleReward.activeSelf);
		Click("DoubleReward");
		Host.Wait(2.4f);
		// Doubling adds the same reward again: 50 + 2 × reward.
		Assert.Equal((50 + 2 * reward).ToString(), Hud.starGO.text);
		// The prize banner appears exactly when the stars reach 100.
		Assert.Equal(50 + 2 * reward >= 100, Hud.winPrizeBanner.activeSelf);
	}

	[Fact]
	public void TheFirstSpinGivesAnEpicBallThatPlaysAfterTheReload()
	{
		Launch(("TotalGamesPlayed", 2), ("Star", 100));
		LoseGame();
		Click("winPrizeBanner");
		Assert.Equal("Gift is not shown", Host.Click("Gift"));
		Click("Lever");
		// The 100 saved stars pay for the spin and leave 0.
		Assert.Equal("0", Hud.starGO.text);
		Assert.Equal("Lever is not shown", Host.Click("Lever"));
		Click("Gift");
		Host.Wait(1);

		Assert.Equal("EPIC!!", Hud.ball.text);
		int epic = Player.BallToPlay;
		Assert.InRange(epic, 29, 37);
		Assert.Equal(1, PlayerPrefs.GetInt("Ball" + epic));
		Assert.Contains("CgkI_o7GqLgKEAIQHw", PlayGamesPlatform.Instance.achievements);
		Assert.Equal("Ball" + epic + "(Clone)", Assert.Single(Engine.FindAll<Ball>()).name);
		// The play button stays hidden for a while after the prize is shown and appears after a
		// further second.
		Assert.False(Hud.play.activeSelf);
		Host.Wait(1);
		Click("play");
		// Playing the new ball shows a notice, and its Ok reloads the menu; the new ball must
		// survive that reload.
		Assert.True(Hud.NotificationScreen.activeSelf);
		Click("Ok");

		Assert.True(Hud.MainMenuScreen.activeSelf);
		Assert.Equal("Ball" + epic + "(Clone)", Assert.Single(Engine.FindAll<Ball>()).name);
		Assert.All(SpriteManager.instance.background, t => Assert.True(t.GetComponent<Animator>().enabled));
		Assert.False(LockSystem.instance.Locks[epic].activeSelf);
	}

	[Fact]
	public void ChoosingABallLoadsItWithItsTiles()
	{
		Launch(("Ball17", 1), ("Ball29", 1));
		Click("Selection");
		Click("Ball17");

		Assert.Equal("Ball17(Clone)", Assert.Single(Engine.FindAll<Ball>()).name);
		Assert.Equal(17, PlayerPrefs.GetInt("BallToPlay"));
		// The stub names a sprite that has no registered asset after its path, so this name proves
		// which tile path was loaded.
		Assert.Equal("Sprites/Tiles/Tile_17", SpriteManager.instance.background[40].GetComponent<SpriteRenderer>().sprite.name);
		// The ball in play is greyed out in the selection, while the other balls stay clickable.
		Assert.False(LockSystem.instance.Balls[17].GetComponent<Button>().interactable);
		Assert.True(LockSystem.instance.Balls[0].GetComponent<Button>().interactable);
		// A ball that was never saved as owned has no button to click.
		Assert.Equal("Ball5 is not shown", Host.Click("Ball5"));
		Click("Ball29");
		Assert.Equal("Ball29(Clone)", Assert.Single(Engine.FindAll<Ball>()).name);
		Assert.True(SpriteManager.instance.background[40].GetComponent<Animator>().enabled);
		Click("CloseSelection");
		Assert.True(Hud.MainMenuScreen.activeSelf);
	}

	[Fact]
	public void ATrackCosts150Stars()
	{
		Launch(("Star", 160), ("Music3", 1));
		Click("Selection");
		Click("MusicTab");
		Click("Music3");
		Assert.Equal("Track4", AudioManager.instance.musicSource.clip.name);
		// A lock opens track index 4, which plays Track5, for 150 of the 160 stars.
		Click("MusicLock4");

		Assert.Equal("Track5", AudioManager.instance.musicSource.clip.name);
		Assert.Equal("10", Hud.starMM.text);
		Assert.Equal(1, PlayerPrefs.GetInt("Music4"));
		Assert.Equal("MusicLock4 is not shown", Host.Click("MusicLock4"));
		// Ten stars cannot pay for a track, so the stars, the saved key and the music all stay as
		// they were.
		Click("MusicLock5");
		Assert.Equal(10, Player.Star);
		Assert.Equal(0, PlayerPrefs.GetInt("Music5"));
		Assert.Equal("Track5", AudioManager.instance.musicSource.clip.name);
		Click("RandomMusic");
		Assert.Equal("RANDOM ON", Hud.random.text);
		Assert.Equal(1, PlayerPrefs.GetInt("RandomMusic"));
	}

	[Fact]
	public void SoundAndMusicMutesAreSavedForTheNextLaunch()
	{
		Launch();
		Click("Settings");
		Click("SoundOn");
		Click("MusicOn");
		Assert.True(Hud.SoundOff.activeSelf && Hud.MusicOff.activeSelf);
		Assert.True(AudioManager.instance.sfxSource.mute && AudioManager.instance.musicSource.mute);
		Click("CloseSettings");
		Assert.True(Hud.MainMenuScreen.activeSelf);

		// Only the test's constructor clears saved data, so this second boot reads the mutes saved
		// above.
		Host.Boot();
		Assert.True(AudioManager.instance.sfxSource.mute && AudioManager.instance.ballSfx.mute && AudioManager.instance.musicSource.mute);
		Assert.True(Hud.SoundOff.activeSelf && !Hud.SoundOn.activeSelf);
		Click("Settings");
		Click("MusicOff");
		Assert.False(AudioManager.instance.musicSource.mute);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicMute"));
	}

	[Fact]
	public void TheTutorialFromTheMenuClearsTheFirstGameTutorial()
	{
		Launch();
		Click("Tutorial");
		Assert.True(Hud.tutorialScreen1.activeSelf && !Hud.MainMenuScreen.activeSelf);
		Click("Next");
		Assert.True(Hud.tutorialScreen2.activeSelf);
		Click("Next");
		Assert.True(Hud.MainMenuScreen.activeSelf);
		// The tutorial seen from the menu counts for the first game, so Play goes straight to
		// gameplay.
		Click("Play");

		Assert.True(Hud.GamePlayScreen.activeSelf);
		Assert.False(Hud.tutorialScreen1.activeSelf);
	}

	[Fact]
	public void PurchasesAreDeclinedUnlessPaid()
	{
		Launch();
		Click("InApp");
		// Purchases are declined here because the test's constructor turned paying off, so the
		// button and the saved key stay as they were.
		Click("RemoveAds");
		Assert.True(Hud.removeAdsButton.interactable);
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));

		UnityPurchasing.PayForTests(true);
		Click("RemoveAds");
		Assert.Equal("RemoveAds is greyed out", Host.Click("RemoveAds"));
		Assert.Equal(Color.black, Hud.removeAds.color);
		Click("UnlockGame");
		Assert.All(Enumerable.Range(0, Host.BallCount), i => Assert.False(LockSystem.instance.Locks[i].activeSelf));
		Assert.All(Enumerable.Range(0, Host.TrackCount), i => Assert.True(LockSystem.instance.Music[i].activeSelf));
		Assert.False(Hud.unlockGameButton.interactable || Hud.GetPrizeButton.interactable);
		// The expected count is fixed by the game's unlock and is not derived here.
		Assert.Equal(47, PlayerPrefs.GetInt("TimesSlotted"));
	}

	[Fact]
	public void APrizeIsAFreeSpin()
	{
		// TimesSlotted 6 makes the coming spin the sixth, and the count rises to 7 once it is
		// done.
		Launch(("TimesSlotted", 6));
		UnityPurchasing.PayForTests(true);
		Click("InApp");
		Click("GetPrize");

		Assert.True(Hud.slotMachine.activeInHierarchy && !Hud.selectionScreen.activeSelf);
		// The music stays lowered while the slot machine is open.
		Assert.Equal(0.3f, AudioManager.instance.musicSource.volume);
		Assert.True(Ball.instance == null);
		Click("Lever");
		Assert.Equal("0", Hud.starMM.text);
		Click("Gift");
		Host.Wait(1);
		// The sixth spin is an epic ball or a track when premium, a common or special one else.
		Assert.Matches("^(EPIC!!|Track[0-9]+)$", Hud.ball.text);
		Assert.Equal(7, PlayerPrefs.GetInt("TimesSlotted"));
		Host.Wait(1);
		Click("play");
		Assert.True(Hud.MainMenuScreen.activeSelf);
		Assert.Single(Engine.FindAll<Ball>());
	}

	[Fact]
	public void RestoreHandsBackWhatWasPaidFor()
	{
		Launch();
		UnityPurchasing.PayForTests(true);
		Click("InApp");
		Click("RemoveAds");
		// This clears only saved data; the store's record of paid non-consumables stays, because
		// only PayForTests(false) clears it.
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Assert.True(Hud.removeAdsButton.interactable);

		Click("InApp");
		Click("Restore");
		Assert.False(Hud.removeAdsButton.interactable);
		// Only RemoveAds was paid for, so a restore leaves the unlock still on sale.
		Assert.True(Hud.unlockGameButton.interactable);
	}

	[Fact]
	public void SocialScreensNeedASignIn()
	{
		Launch(("HighScore", 12));
		var console = Console.Out;
		var output = new StringWriter();
		// Console output is captured to read what the stub screens print, and it is put back in
		// the finally block so that a failure does not leave later tests writing into this buffer.
		Console.SetOut(output);
		try
		{
			Click("Leaderboard");
			Click("Achievements");
			PlayGamesPlatform.Instance.SignOut();
			Click("Leaderboard");
		}
		finally
		{
			Console.SetOut(console);
		}

		var lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
		// After signing out, the leaderboard click only signs in again and prints no board. The
		// leaderboard's best of 12 comes from the report made at launch.
		Assert.Equal(new[] { "Leaderboard YOUR_LEADERBOARD_ID: best 12", "Achievements unlocked: none", "Signed in as the local player" }, lines);
		Assert.True(Social.localUser.authenticated);
	}

	[Fact]
	public void AReplayKeepsThePlayersDataAndMusic()
	{
		Launch(("TotalGamesPlayed", 1), ("Star", 30), ("Music2", 1), ("MusicToPlay", 2));
		Click("Play");
		Score(2);
		Burst();
		Click("NoThanks");
		Click("Selection");
		Click("CloseSelection");
		// Closing the selection returns to the game-over screen it was opened from.
		Assert.True(Hud.GameOverScreen.activeSelf);
		Click("Replay");

		Assert.True(Hud.MainMenuScreen.activeSelf);
		Assert.False(Hud.GameOverScreen.activeSelf);
		Assert.Equal("2", Hud.best.text);
		Assert.Equal("30", Hud.starMM.text);
		Assert.Equal("Track3", AudioManager.instance.musicSource.clip.name);
		// Single proves that the replay did not create a second AudioManager or a second ball.
		Assert.Single(Engine.FindAll<AudioManager>());
		Assert.Single(Engine.FindAll<Ball>());
		Click("Play");
		Score(1);
		// The score starts again from zero after a replay.
		Assert.Equal("1", Hud.score.text);
	}
}
