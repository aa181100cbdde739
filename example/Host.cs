// The host: it does the engine's part for the game's scripts. It builds the objects that the
// engine's scenes would hold, with every field set and every button bound, runs frames and passes
// on taps and button clicks. Engine scenes are not written; this stands in for them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Every frame the host runs advances the clock by this step, so Wait turns seconds into whole
	/// frames: 1 second is 50 frames.
	/// </summary>
	public const float FrameTime = 0.02f;
	/// <summary>
	/// Sizes the ball prefabs, the ball buttons and locks, and the unlocked-balls line of Show.
	/// Gift prefabs are made only for balls 1 to BallCount - 1.
	/// </summary>
	public const int BallCount = 38;
	/// <summary>
	/// Clips are named Track1 to Track11, while the track buttons, locks and the Music keys read by
	/// Show count from 0 to 10.
	/// </summary>
	public const int TrackCount = 11;

	/// <summary>
	/// Holds every button Bind makes, across scene loads; Click searches it by object name. Buttons
	/// whose objects were destroyed compare equal to null and are dropped at the start of
	/// BuildGamePlay.
	/// </summary>
	static readonly List<Button> buttons = new List<Button>();

	/// <summary>
	/// Starts the game as a launch would: the kept objects of the first scene, one frame, then the
	/// game scene. With a file, the saved data is read from it and written to it.
	/// </summary>
	public static void Boot(string prefsFile = null)
	{
		// A second Boot starts from nothing, because all objects, queued invokes, registered
		// scenes and assets are cleared first.
		Engine.Reset();
		// The file is chosen before either scene is built, so the managers' first reads of saved
		// data come from it.
		if (prefsFile != null) PlayerPrefs.UseFile(prefsFile);
		// The builder must be registered before LoadScene asks for it. It runs again on every load
		// of GamePlay, such as Replay and Ok through MainController.SwitchScene.
		SceneManager.Register("GamePlay", BuildGamePlay);
		// Build holds back Awake and OnEnable until the whole scene exists. AudioManager's Awake
		// then marks its object kept, so the music sources outlive the load below.
		Engine.Build(BuildFirstScene);
		// This frame runs the Starts of the first scene before the game scene replaces it.
		Engine.Frame(FrameTime);
		SceneManager.LoadScene("GamePlay");
		// This frame runs the Starts of the game scene, including GameManager.Start, which calls
		// PlayerManager.Init.
		Engine.Frame(FrameTime);
	}

	public static void Tap()
	{
		Input.Tap();
		// Scripts only see the tap while a frame runs, so one frame follows it.
		Engine.Frame(FrameTime);
	}

	public static void Wait(float seconds)
	{
		// The frame count is rounded, using Math.Round's round-half-to-even. For example, 1 second
		// gives 50 frames, 0.01 s gives 0.5, which rounds to 0 frames, and a negative time runs
		// none.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
	}

	/// <summary>
	/// Clicks the shown button of that name, then runs a frame. Returns why not when it is hidden
	/// or greyed, else null.
	/// </summary>
	public static string Click(string name)
	{
		// Names repeat, such as the two Next buttons and the two Selection buttons, so the first
		// shown one in creation order is the one pressed. The null check skips buttons of
		// destroyed scenes.
		var named = buttons.Where(b => b != null && b.gameObject.name == name).ToList();
		var shown = named.FirstOrDefault(b => b.gameObject.activeInHierarchy);
		// Returning a different message tells a name that was never made apart from one whose
		// every copy is hidden.
		if (shown == null) return named.Count == 0 ? "there is no button " + name : name + " is not shown";
		if (!shown.interactable) return name + " is greyed out";
		try
		{
			// The listeners run in the order they were added, with HUDManager.Click first. A
			// listener that throws stops those after it. The error is counted in Engine.Errors
			// instead of ending the run, and the frame still follows.
			shown.onClick.Invoke();
		}
		catch (Exception e)
		{
			Engine.Report(e);
		}
		Engine.Frame(FrameTime);
		return null;
	}

	/// <summary>
	/// The lane the ball faces, read from its rotation (90 degrees a lane, turning clockwise).
	/// </summary>
	public static int Facing => (int)Math.Round((360 - Ball.instance.transform.rotation.eulerAngles.z) / 90) % 4;

	/// <summary>
	/// Gives the index of the first lane with its sprite enabled, the same check Ball.Touch makes,
	/// or -1 when no lane is shown, for example before gameplay starts.
	/// </summary>
	public static int ShownLane => Array.FindIndex(PathManager.Instance.paths, p => p.GetComponent<SpriteRenderer>().enabled);

	public static string Run(string line)
	{
		// The line is split into at most two parts, the command and the rest. An empty or blank
		// line gives no words, so FirstOrDefault is null and nothing is printed.
		var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case null: return null;
			case "tap": Tap(); return null;
			case "show": return Show();
			// Trim drops spaces left around the name in the second part.
			case "click" when words.Length == 2: return Click(words[1].Trim());
			case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds): Wait(seconds); return null;
			// Unknown commands, and click or wait without a valid argument, land here and get the
			// usage line.
			default: return "commands: tap | click NAME | wait SECONDS | show";
		}
	}

	public static string Show()
	{
		var hud = HUDManager.instance;
		var player = PlayerManager.instance;
		var music = AudioManager.instance.musicSource;
		// Show works by reflection over HUDManager's public fields. Every GameObject field that is
		// shown in the hierarchy is listed by its object's name, and every Text field with
		// non-empty text is listed with that text.
		var fields = typeof(HUDManager).GetFields();
		var text = new StringBuilder();
		text.AppendLine("shown: " + string.Join(" ", fields.Select(f => f.GetValue(hud)).OfType<GameObject>().Where(g => g.activeInHierarchy).Select(g => g.name)));
		// The gift timer text belongs to RealTimeCounter, not HUDManager, so it is appended by
		// hand.
		var labels = fields.Where(f => f.FieldType == typeof(Text)).Select(f => (Text)f.GetValue(hud)).Append(UnityEngine.Object.FindObjectOfType<RealTimeCounter>().giftTime);
		text.AppendLine("texts: " + string.Join(" | ", labels.Where(t => t.text != "").Select(t => t.gameObject.name + "=" + t.text)));
		text.AppendLine($"state: {GameManager.Instance.CurrentState}, mode: {GameManager.Instance.CurrentMode}, score: {player.Score}, stars: {player.Star}, best: {player.HighScore}");
		// The ball's state, facing and lane are left out while Ball.instance is null.
		text.AppendLine($"ball: {player.BallToPlay} ({Engine.FindAll<Ball>().Count()} in play)" + (Ball.instance == null ? "" : $", {Ball.instance.currentBallState}, facing lane {Facing}, shown lane {ShownLane}"));
		text.AppendLine($"music: {music.clip?.name}, volume {music.volume}, music muted: {music.mute}, sound muted: {AudioManager.instance.sfxSource.mute}");
		// A ball or track counts as unlocked when its saved key, Ball i or Music i, holds 1.
		text.AppendLine("unlocked balls: " + string.Join(" ", Enumerable.Range(0, BallCount).Where(i => PlayerPrefs.GetInt("Ball" + i) == 1))
			+ "; tracks: " + string.Join(" ", Enumerable.Range(0, TrackCount).Where(i => PlayerPrefs.GetInt("Music" + i) == 1)));
		// TrimEnd removes the last line break, so WriteLine prints no blank line.
		return text.ToString().TrimEnd();
	}

	/// <summary>
	/// What the engine's first scene holds and keeps across loads, and the prefabs.
	/// </summary>
	static void BuildFirstScene()
	{
		// These objects make up the first scene. Their fields are set during Build, which is
		// before their Awake runs.
		Make("PlayerManager").AddComponent<PlayerManager>();
		var audio = Make("AudioManager").AddComponent<AudioManager>();
		// Each of the four sounds gets its own source, so it can be muted or set separately; Show
		// reads the music and sound sources.
		audio.musicSource = audio.gameObject.AddComponent<AudioSource>();
		audio.sfxSource = audio.gameObject.AddComponent<AudioSource>();
		audio.ballSfx = audio.gameObject.AddComponent<AudioSource>();
		audio.menuSfx = audio.gameObject.AddComponent<AudioSource>();
		// Index 0 holds Track1, so PlayMusic(0) plays the clip named Track1.
		audio.musicClips = Enumerable.Range(1, TrackCount).Select(i => new AudioClip { name = "Track" + i }).ToArray();
		// PlaySound matches by clip name, so only these seven names make a sound; any other name
		// plays nothing.
		audio.soundClips = new[] { "Click", "Explode", "Prize", "Gift", "PowerUp", "Star", "TripMode" }.Select(n => new AudioClip { name = n }).ToArray();

		for (int i = 0; i < BallCount; i++)
		{
			// Each ball prefab is an active object tagged Player, with a collider that
			// Engine.Frame's trigger pass can see.
			var ball = Make("Ball" + i);
			ball.tag = "Player";
			ball.AddComponent<Ball>();
			ball.AddComponent<SpriteRenderer>();
			ball.AddComponent<Collider2D>();
			Resources.Register("Prefab/Balls/" + i, ball);
		}
		// Gift prefabs run from 1 to 37 and from Track1 to Track11, so ball 0 has no gift.
		for (int i = 1; i < BallCount; i++) Resources.Register("Prefab/Gifts/" + i, Make("Gift" + i));
		for (int i = 1; i <= TrackCount; i++) Resources.Register("Prefab/Gifts/Track" + i, Make("Track" + i));
	}

	/// <summary>
	/// Gives the parent screen of each HUDManager GameObject field; fields not listed go under the
	/// HUD canvas. BuildGamePlay looks parents up among the objects it has already made, so a
	/// parent's field must come before its children in GetFields order, or the lookup throws.
	/// Hiding a parent hides its children for Click and Show.
	/// </summary>
	static readonly Dictionary<string, string> hudParents = new Dictionary<string, string>
	{
		["newBest"] = "GamePlayScreen", ["giftBox"] = "rewardScreen", ["slotMachine"] = "rewardScreen",
		["slotButton"] = "slotMachine", ["play"] = "slotMachine",
		["freeGiftBanner"] = "GameOverScreen", ["giftTimeBanner"] = "GameOverScreen", ["watchAdBanner"] = "GameOverScreen",
		["winPrizeBanner"] = "GameOverScreen", ["starsLeftBanner"] = "GameOverScreen", ["rateBanner"] = "GameOverScreen",
		["newBestUI"] = "GameOverScreen", ["rewardStars"] = "GameOverScreen", ["DoubleReward"] = "GameOverScreen",
		["SoundOn"] = "settingsScreen", ["SoundOff"] = "settingsScreen", ["MusicOn"] = "settingsScreen", ["MusicOff"] = "settingsScreen",
	};

	/// <summary>
	/// The game scene: the HUD with its screens, banners and buttons, the managers, the lanes,
	/// the tiles and the pools of pickups.
	/// </summary>
	static void BuildGamePlay()
	{
		// Without this, the list would keep growing with dead buttons on each Replay.
		buttons.RemoveAll(b => b == null);

		var canvas = Make("HUD");
		var hud = canvas.AddComponent<HUDManager>();
		hud.UI = canvas.AddComponent<Canvas>();
		var ui = new Dictionary<string, GameObject> { ["HUD"] = canvas };
		foreach (var f in typeof(HUDManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
		{
			var parent = ui[hudParents.TryGetValue(f.Name, out var p) ? p : "HUD"];
			// Each object takes its field's name, which is the name Click and Show use. Only
			// MainMenuScreen and slotButton start shown. Objects made inactive get no Awake or
			// OnEnable from Build until they are shown.
			ui[f.Name] = Make(f.Name, parent, f.Name == "MainMenuScreen" || f.Name == "slotButton");
			f.SetValue(hud, ui[f.Name]);
		}
		// Text fields hang straight off the canvas, so Show lists them whenever they hold text.
		foreach (var f in typeof(HUDManager).GetFields().Where(f => f.FieldType == typeof(Text)))
			f.SetValue(hud, Make(f.Name, canvas).AddComponent<Text>());

		var gameManager = Make("GameManager").AddComponent<GameManager>();
		gameManager.Radar = Make("Radar", null, false);
		var menu = canvas.AddComponent<MainMenuUI>();
		var social = Make("SocialManager").AddComponent<SocialManager>();
		Make("Achievements").AddComponent<Achievements>();
		Make("InputManager").AddComponent<InputManager>();
		var counter = Make("RealTimeCounter").AddComponent<RealTimeCounter>();
		// The timer text sits under giftTimeBanner, so it is visible only while that banner is.
		counter.giftTime = Make("giftTime", ui["giftTimeBanner"]).AddComponent<Text>();

		// Main menu, settings, tutorial and the continue banner.
		var mainMenu = ui["MainMenuScreen"];
		// The first argument of Btn is the NAME that the click command takes.
		Btn("Play", mainMenu, () => menu.TouchToPlay());
		Btn("Selection", mainMenu, () => hud.SelectionScreen(true));
		Btn("Settings", mainMenu, () => hud.SettingsScreen(true));
		Btn("Tutorial", mainMenu, () => hud.Tutorial(true));
		Btn("Leaderboard", mainMenu, () => social.ShowLeaderBoard());
		Btn("Achievements", mainMenu, () => social.ShowAchievement());
		// The four sound and music toggles are the HUD objects themselves, bound where they stand,
		// so HUDManager decides which one of each pair is shown and can be clicked.
		Bind(ui["SoundOn"], () => hud.SoundButton(true));
		Bind(ui["SoundOff"], () => hud.SoundButton(false));
		Bind(ui["MusicOn"], () => hud.MusicButton(true));
		Bind(ui["MusicOff"], () => hud.MusicButton(false));
		Btn("CloseSettings", ui["settingsScreen"], () => hud.SettingsScreen(false));
		Btn("Next", ui["tutorialScreen1"], () => hud.Tutorial(false));
		Btn("Next", ui["tutorialScreen2"], () => hud.Tutorial(false));
		Btn("Continue", ui["continueBanner"], () => hud.ContinueButton(true));
		Btn("NoThanks", ui["continueBanner"], () => hud.ContinueButton(false));

		// The selection screen: ball, music and in-app tabs.
		var selection = ui["selectionScreen"];
		var scroll = selection.AddComponent<ScrollUI>();
		scroll.BallPanel = Make("BallPanel", selection);
		scroll.MusicPanel = Make("MusicPanel", selection, false);
		scroll.InAppPanel = Make("InAppPanel", selection, false);
		scroll.Ball = Btn("BallTab", selection, () => scroll.BallSection());
		scroll.Music = Btn("MusicTab", selection, () => scroll.MusicSection());
		scroll.InApp = Btn("InAppTab", selection, () => scroll.InAppSection());
		Btn("InApp", mainMenu, () => scroll.InAppSection());
		Btn("CloseSelection", selection, () => hud.SelectionScreen(false));
		var locks = Make("LockSystem").AddComponent<LockSystem>();
		locks.Balls = new GameObject[BallCount];
		locks.Locks = new GameObject[BallCount];
		for (int i = 0; i < BallCount; i++)
		{
			// The loop variable is copied so each lambda keeps its own index. Without the copy,
			// every button would select index BallCount.
			int ball = i;
			locks.Balls[i] = Btn("Ball" + i, scroll.BallPanel, () => locks.Select(ball)).gameObject;
			locks.Locks[i] = Make("Lock" + i, scroll.BallPanel);
		}
		locks.Music = new GameObject[TrackCount];
		locks.MusicLocks = new GameObject[TrackCount];
		for (int i = 0; i < TrackCount; i++)
		{
			int track = i;
			locks.Music[i] = Btn("Music" + i, scroll.MusicPanel, () => locks.SelectMusic(track)).gameObject;
			// Each track gets two buttons: Music i selects it, and MusicLock i unlocks it.
			locks.MusicLocks[i] = Btn("MusicLock" + i, scroll.MusicPanel, () => locks.UnlockMusic(track)).gameObject;
		}
		Btn("RandomMusic", scroll.MusicPanel, () => hud.RandomMusicButton());
		var iap = Make("IAPController").AddComponent<IAPController>();
		var actions = Make("IAPActions").AddComponent<IAPActions>();
		actions.iapController = iap;
		// The HUD keeps these three buttons; each one passes its product id to BuyItem.
		hud.GetPrizeButton = Btn("GetPrize", scroll.InAppPanel, () => actions.BuyItem("trippytrap.inapp.getprize"));
		hud.removeAdsButton = Btn("RemoveAds", scroll.InAppPanel, () => actions.BuyItem("trippytrap.inapp.noads"));
		hud.unlockGameButton = Btn("UnlockGame", scroll.InAppPanel, () => actions.BuyItem("trippytrap.inapp.unlockgame"));
		Btn("Restore", scroll.InAppPanel, () => actions.RestorePurchase());

		// Game over, its banners, the reward screen with the gift box and the slot machine, and
		// the notification screen.
		var gameOver = ui["GameOverScreen"];
		// Replay rebuilds the whole game scene through BuildGamePlay; only kept objects carry
		// over.
		Btn("Replay", gameOver, () => MainController.SwitchScene("GamePlay"));
		Btn("Selection", gameOver, () => hud.SelectionScreen(true));
		Bind(ui["freeGiftBanner"], () => hud.FreeGift(false));
		Bind(ui["watchAdBanner"], () => hud.RewardStars());
		Bind(ui["DoubleReward"], () => hud.RewardStars());
		Bind(ui["winPrizeBanner"], () => hud.WinPrize(true));
		// The gift box runs three listeners in order: HUDManager.Click, then FreeGift(true) with
		// the clock reset, then the one added below that shows GiftPlay.
		hud.giftBox_button = Bind(ui["giftBox"], () => { hud.FreeGift(true); counter.ResetClock(); });
		hud.giftBoxAnim = ui["giftBox"].AddComponent<Animator>();
		// As the scene shows them, each control of the reward screen at its step: GiftPlay once the
		// box is opened, Lever until it is pulled, then Gift until it is opened.
		var giftPlay = Bind(Make("GiftPlay", ui["giftBox"], false), () => hud.Play(true));
		hud.giftBox_button.onClick.AddListener(() => giftPlay.gameObject.SetActive(true));
		var slotMachine = ui["slotMachine"];
		slotMachine.AddComponent<SlotMachine>().GiftBall = new[] { Make("GiftBall1", slotMachine), Make("GiftBall2", slotMachine) }
			.Select(g => g.AddComponent<SpriteRenderer>()).ToArray();
		hud.slotMachineAnim = slotMachine.AddComponent<Animator>();
		// The slot machine's animator starts disabled.
		hud.slotMachineAnim.enabled = false;
		var lever = Btn("Lever", slotMachine, () => hud.TossMachine(false));
		var gift = Bind(Make("Gift", slotMachine, false), () => hud.TossMachine(true));
		// Added after the Click and TossMachine(false) listeners. The lever hides itself and shows
		// Gift, so it can be pulled once per build of the scene. Gift then hides itself after
		// TossMachine(true).
		lever.onClick.AddListener(() => { lever.gameObject.SetActive(false); gift.gameObject.SetActive(true); });
		gift.onClick.AddListener(() => gift.gameObject.SetActive(false));
		Bind(ui["play"], () => hud.Play(false));
		Btn("Ok", ui["NotificationScreen"], () => MainController.SwitchScene("GamePlay"));

		// The world: tiles (path tile 4 is the start tile, at the origin), lanes, background and
		// pickups.
		var sprites = Make("SpriteManager").AddComponent<SpriteManager>();
		// There are 81 background tiles and 6 path tiles, all loose root objects.
		sprites.background = Enumerable.Range(0, 81).Select(i => Tile("Tile" + i)).ToArray();
		sprites.path = Enumerable.Range(0, 6).Select(i => Tile("PathTile" + i)).ToArray();
		sprites.Grid = new SpriteRenderer[0];
		Make("TimeManager").AddComponent<TimeManager>().currentTile = sprites.path[4];
		Make("WorldManager").AddComponent<WorldManager>();
		var lanes = Make("Lanes");
		var pathManager = Make("PathManager").AddComponent<PathManager>();
		pathManager.currentPath = lanes;
		// The index of each direction is its lane: 0 up, 1 right, 2 down, 3 left. This matches
		// Ball's facing, where facing f is a rotation of -90·f degrees. Every lane starts with its
		// sprite disabled.
		var directions = new[] { new Vector3(0, 1, 0), new Vector3(1, 0, 0), new Vector3(0, -1, 0), new Vector3(-1, 0, 0) };
		pathManager.paths = directions.Select((d, i) =>
		{
			var lane = Make("Lane" + i, lanes);
			lane.AddComponent<SpriteRenderer>().enabled = false;
			// Points 1 to 5 sit at d·k, so lane 0's last point, which Ball moves to, is at (0, 5,
			// 0). The points follow whenever Lanes is moved.
			for (int k = 1; k <= 5; k++) Make("Point" + k, lane).transform.position = d * k;
			return lane;
		}).ToArray();
		var background = Make("BackgroundManager").AddComponent<BackgroundManager>();
		background.background = Make("Background").AddComponent<SpriteRenderer>();
		// BackgroundManager steps through these five colours by index modulo 5.
		background.palette = new[] { new Color32(40, 20, 90, 255), new Color32(10, 90, 120, 255), new Color32(120, 20, 60, 255), new Color32(20, 110, 50, 255), new Color32(130, 80, 10, 255) };
		// The pickup pools are 10 stars, 2 slow-downs and 2 trip modes. Each one is an active root
		// object with a sprite, an animator and a collider.
		for (int i = 0; i < 10; i++) Pickup<StarManager>("Star" + i);
		for (int i = 0; i < 2; i++) Pickup<SlowDown>("SlowDown" + i);
		for (int i = 0; i < 2; i++) Pickup<TripMode>("TripMode" + i);
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent?.transform);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Binds a button as the scene binds it: HUDManager.Click first, then the action.
	/// </summary>
	static Button Bind(GameObject target, Action action)
	{
		var button = target.AddComponent<Button>();
		// The click listener goes in first, so the click is handled before the button's own
		// action.
		button.onClick.AddListener(() => HUDManager.instance.Click());
		button.onClick.AddListener(action);
		buttons.Add(button);
		return button;
	}

	/// <summary>
	/// Creates a new, shown object under the parent and binds it as a button.
	/// </summary>
	static Button Btn(string name, GameObject parent, Action action) => Bind(Make(name, parent), action);

	static GameObject Tile(string name)
	{
		var tile = Make(name);
		tile.AddComponent<SpriteRenderer>();
		tile.AddComponent<Animator>();
		return tile;
	}

	static void Pickup<T>(string name) where T : MonoBehaviour, new()
	{
		var pickup = Make(name);
		pickup.AddComponent<T>();
		pickup.AddComponent<SpriteRenderer>();
		pickup.AddComponent<Animator>();
		pickup.AddComponent<Collider2D>();
	}
}
