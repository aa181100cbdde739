using UnityEngine;

/// <summary>
/// Holds the game state and mode. Each mode change raises the event of its name; SlowDown and
/// TripMode fall back to Normal after powerUpTime seconds.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager gameManager;

	public enum GameState { Menu, PreGame, PreGameSelect, Gameplay, GameOver }
	public enum GameMode { Regular, Normal, SlowDown, TripMode }

	public GameState CurrentState { get; private set; }
	public GameMode CurrentMode { get; private set; }

	public delegate void ModeChange();
	public event ModeChange Normal;
	public event ModeChange SlowDown;
	public event ModeChange TripMode;

	public GameObject Radar;
	public float powerUpTime = 5f;

	public static GameManager Instance
	{
		get
		{
			if (gameManager == null)
			{
				gameManager = FindObjectOfType<GameManager>();
			}

			return gameManager;
		}
	}

	private void Start()
	{
		PlayerManager.instance.Init();
	}

	/// <summary>
	/// Gameplay swaps the main menu for the gameplay screen (the tutorial first on a first game)
	/// and shows a new lane. GameOver offers to continue.
	/// </summary>
	public void ChangeGameState(GameState state)
	{
		CurrentState = state;
		if (state == GameState.Gameplay)
		{
			HUDManager.instance.MainMenuScreen.SetActive(false);
			HUDManager.instance.GamePlayScreen.SetActive(true);
			if (PlayerManager.instance.isFirstTime)
			{
				HUDManager.instance.Tutorial(true);
			}
			PathManager.Instance.DisablePath();
			PathManager.Instance.GeneratePath();
		}
		else if (state == GameState.GameOver)
		{
			HUDManager.instance.continueBanner.SetActive(true);
		}
	}

	public void ChangeGameMode(GameMode mode)
	{
		CurrentMode = mode;
		if (mode == GameMode.Normal)
		{
			Normal();
		}
		else if (mode == GameMode.SlowDown)
		{
			SlowDown();
			Invoke("BackToNormal", powerUpTime);
		}
		else if (mode == GameMode.TripMode)
		{
			TripMode();
			Invoke("BackToNormal", powerUpTime);
		}
	}

	void BackToNormal()
	{
		ChangeGameMode(GameMode.Normal);
	}
}
