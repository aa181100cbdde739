using System;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from a fresh state: saved data cleared, the services forgotten, a fixed seed.
/// It plays through the host's scene, as a player does, and fails on any error a message threw.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected static HUDManager Hud => HUDManager.instance;
	protected static PlayerManager Player => PlayerManager.instance;

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		PlayGamesPlatform.Reset();
		UnityPurchasing.PayForTests(false);
		RealTimeCounter.timer = true;
		UnityEngine.Random.InitState(3);
	}

	public void Dispose() => Assert.Equal(0, Engine.Errors);

	protected static void Launch(params (string key, int value)[] saved)
	{
		foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
		Host.Boot();
	}

	/// <summary>
	/// Saves the free gift as taken that long ago, so its countdown runs.
	/// </summary>
	protected static void GiftTaken(TimeSpan ago) => PlayerPrefs.SetString("lastSaveTime1", (DateTime.Now - ago).ToBinary().ToString());

	protected static void Click(string button) => Assert.Null(Host.Click(button));

	protected static void Until(Func<bool> condition)
	{
		for (int frame = 0; !condition(); frame++)
		{
			Assert.True(frame < 1000, "waited too long");
			Engine.Frame(Host.FrameTime);
		}
	}

	/// <summary>
	/// Taps each time the ball faces the shown lane, and waits for it to score.
	/// </summary>
	protected static void Score(int points)
	{
		for (int i = 0; i < points; i++)
		{
			int before = Player.Score;
			Until(() => Host.Facing == Host.ShownLane);
			Host.Tap();
			Until(() => Player.Score > before);
		}
	}

	protected static void Burst()
	{
		Until(() => Host.Facing != Host.ShownLane);
		Host.Tap();
		Assert.True(Hud.continueBanner.activeSelf);
	}

	/// <summary>
	/// Plays a game that bursts at once and declines to continue.
	/// </summary>
	protected static void LoseGame()
	{
		Click("Play");
		Burst();
		Click("NoThanks");
	}
}
