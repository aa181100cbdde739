/*
 * Tests that launch the game with seeded PlayerPrefs, drive it by clicks, taps, waits and single
 * frames, then check which HUD objects are active, what text they show and what prefs were saved.
 * Each test covers one game rule, and theories run the same flow over several starting states.
 * Setup that must exist before launch, such as recording when a gift was taken or seeding unlock
 * prefs, is done before Launch is called.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, each through the branch that decides it.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void TileTimeShrinksBy6HundredthsInRegularModeOnly()
	{
		Launch(("TotalGamesPlayed", 1));
		Click("Play");
		Score(1);
		// The two waits bracket the banner between 5.9 s and 5.98 s, which pins the time at 5.94
		// s, that is 6 s less 0.06.
		Host.Wait(5.9f);
		Assert.False(Hud.continueBanner.activeSelf);
		Host.Wait(0.08f);
		Assert.True(Hud.continueBanner.activeSelf, "5.94 s after the first point");

		// Continuing goes back to Normal mode and its tile time of 6 s, which points keep.
		Click("Continue");
		Score(1);
		// Here the waits bracket 5.98 s to 6.06 s, so the shrink is no longer applied.
		Host.Wait(5.98f);
		Assert.False(Hud.continueBanner.activeSelf);
		Host.Wait(0.08f);
		Assert.True(Hud.continueBanner.activeSelf, "6 s in Normal mode");
	}

	[Theory]
	[InlineData(0, 50, false, 0, 0, null)]
	[InlineData(2, 50, false, 0, 0, "freeGiftBanner")]
	[InlineData(2, 50, true, 47, 1, "giftTimeBanner")]
	[InlineData(2, 100, false, 0, 0, "winPrizeBanner")]
	[InlineData(2, 100, false, 1, 0, "freeGiftBanner")]
	[InlineData(2, 100, true, 1, 0, "winPrizeBanner")]
	public void GameOverShowsOneBannerFromTheThirdGame(int gamesBefore, int stars, bool giftTakenRecently, int timesSlotted, int unlockGame, string banner)
	{
		if (giftTakenRecently) GiftTaken(TimeSpan.FromSeconds(90));
		Launch(("TotalGamesPlayed", gamesBefore), ("Star", stars), ("TimesSlotted", timesSlotted), ("UnlockGame", unlockGame));
		if (gamesBefore == 0)
		{
			Click("Play");
			Click("Next");
			Click("Next");
			Burst();
			Click("NoThanks");
		}
		else LoseGame();

		var banners = new[] { Hud.freeGiftBanner, Hud.giftTimeBanner, Hud.watchAdBanner, Hud.winPrizeBanner, Hud.starsLeftBanner };
		// Comparing the full list of active banner names shows that exactly the expected one is
		// shown, or none when the expected value is null.
		Assert.Equal(banner == null ? new string[0] : new[] { banner }, Array.FindAll(banners, b => b.activeSelf).Select(b => b.name));
		// The countdown is 44:59 less the 1:30 since the gift was taken.
		if (giftTakenRecently) Assert.StartsWith("FREE GIFT in 43:2", UnityEngine.Object.FindObjectOfType<RealTimeCounter>().giftTime.text);
	}

	[Fact]
	public void AGiftAfterASpinGives40To59StarsAndReturnsToGameOver()
	{
		Launch(("TotalGamesPlayed", 2), ("TimesSlotted", 1));
		LoseGame();
		Click("freeGiftBanner");
		Click("giftBox");
		Host.Wait(0.5f);

		// The gift label reads like "+47", so the plus sign is stripped before parsing.
		int gift = int.Parse(Hud.starGift.text.TrimStart('+'));
		Assert.InRange(gift, 40, 59);
		Assert.Equal(gift, Player.Star);
		Click("GiftPlay");
		Assert.True(Hud.GameOverScreen.activeSelf && !Hud.rewardScreen.activeSelf);
		Assert.True(Hud.giftTimeBanner.activeSelf);
	}

	[Theory]
	[InlineData(1, false, "^Track[0-9]+$")]
	[InlineData(6, false, "^(COMMON|SPECIAL!)$")]
	[InlineData(7, false, "^(EPIC!!|Track[0-9]+)$")]
	[InlineData(7, true, "^(COMMON|SPECIAL!)$")]
	public void ASpinCosts100AndUnlocksByItsCount(int timesSlotted, bool epicAndTracksFull, string category)
	{
		GiftTaken(TimeSpan.FromMinutes(1));
		if (epicAndTracksFull)
		{
			// Range(29, 9) marks Ball29 to Ball37, and Music1 to Music10 are marked too, so with
			// these counts a seventh spin has to fall back to COMMON or SPECIAL!.
			foreach (int i in Enumerable.Range(29, 9)) PlayerPrefs.SetInt("Ball" + i, 1);
			foreach (int i in Enumerable.Range(1, 10)) PlayerPrefs.SetInt("Music" + i, 1);
			PlayerPrefs.SetInt("Epic", 9);
			PlayerPrefs.SetInt("TracksCount", 10);
		}
		Launch(("TotalGamesPlayed", 2), ("Star", 120), ("TimesSlotted", timesSlotted));
		LoseGame();
		Click("winPrizeBanner");
		Click("Lever");
		// 120 stars less the 100 a spin costs leaves 20.
		Assert.Equal("20", Hud.starGO.text);
		Click("Gift");
		Host.Wait(1);

		Assert.Matches(category, Hud.ball.text);
		Assert.Equal(timesSlotted + 1, PlayerPrefs.GetInt("TimesSlotted"));
		if (Hud.ball.text.StartsWith("Track"))
		{
			Assert.Equal(Hud.ball.text, AudioManager.instance.musicSource.clip.name);
			Assert.Equal(1, PlayerPrefs.GetInt("Music" + PlayerPrefs.GetInt("MusicToPlay")));
		}
		else Assert.Equal(1, PlayerPrefs.GetInt("Ball" + Player.BallToPlay));
	}

	[Fact]
	public void APowerUpComesWithin14PointsOfTheLastOneEnding()
	{
		Launch(("TotalGamesPlayed", 1));
		Click("Play");
		int powerUps = 0, lastEnd = 0;
		var mode = GameManager.Instance.CurrentMode;
		for (int frame = 0; powerUps < 10; frame++)
		{
			Assert.True(frame < 50000, "waited too long");
			// The test taps only when the ball is idle and facing the shown lane; otherwise it
			// advances one frame.
			if (Host.Facing == Host.ShownLane && Ball.instance.currentBallState == Ball.BallState.Idle) Host.Tap();
			else Engine.Frame(Host.FrameTime);
			var now = GameManager.Instance.CurrentMode;
			// A switch back to Normal records the score where the power-up ended, and any other
			// mode change counts as a new power-up.
			if (now != mode && now == GameManager.GameMode.Normal) lastEnd = Player.Score;
			else if (now != mode) powerUps++;
			mode = now;
			if (mode == GameManager.GameMode.Normal || mode == GameManager.GameMode.Regular) Assert.InRange(Player.Score, lastEnd, lastEnd + 14);
		}
	}

	[Fact]
	public void RandomMusicPlaysAnotherUnlockedTrack()
	{
		Launch(("RandomMusic", 1), ("TracksCount", 1), ("Music6", 1));

		Assert.Equal("RANDOM ON", Hud.random.text);
		// With Music6 unlocked, the clip played is Track7 while MusicToPlay stores 6.
		Assert.Equal("Track7", AudioManager.instance.musicSource.clip.name);
		Assert.Equal(6, PlayerPrefs.GetInt("MusicToPlay"));
	}
}
