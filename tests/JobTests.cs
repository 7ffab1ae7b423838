/*
 * xUnit tests that play the game through its buttons. Each test gets a fresh instance whose
 * constructor captures console output, wipes the saved prefs and loads a new scene, so every test
 * starts at the main menu with no money and no unlocked level. Stubbed services and OpenURL only
 * print, so the tests read Output to see links and logged events. The scene, the Instance
 * singletons, the prefs file and Console are all static, which is why parallel runs are turned
 * off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Because xUnit builds a new instance per test, each test gets its own empty writer.
	/// </summary>
	StringWriter Output = new StringWriter();

	public JobTests()
	{
		Console.SetOut(Output);
		// The prefs must be cleared before Load, because the managers read them in Awake.
		PlayerPrefs.DeleteAll();
		Scene.Load();
	}

	static GamemodeManager Game
	{
		get { return GamemodeManager.Instance; }
	}

	static GameObject Find(string inName)
	{
		return Scene.Find(inName);
	}

	static bool Shown(string inName)
	{
		return Find(inName).activeSelf;
	}

	static void Click(string inName)
	{
		// Clicking is refused on a hidden object, since a player could not press it there.
		Assert.True(Shown(inName), inName + " is hidden");
		Find(inName).SendMessage("OnClick");
	}

	static string Text(string inName)
	{
		return Find(inName).GetComponent<UILabel>().text;
	}

	[Fact]
	public void MainMenu_SavesOnlyAHigherZombieScore_AndReturnsToTheMenu()
	{
		Click("Zombie");
		PlayerManager.Instance.CurLevelScore = 50;
		Click("MainMenu");
		Click("Zombie");
		// The second score, 30, is lower than the saved 50, so the test expects 50 to stay.
		PlayerManager.Instance.CurLevelScore = 30;
		Click("MainMenu");
		Assert.Equal(50, PlayerPrefs.GetInt("ZombieHighscore"));
		Assert.True(Shown("MainMenuPanel"));
		Assert.False(Shown("Gun"));
		Assert.Equal(0, PlayerManager.Instance.CurLevelScore);
	}

	[Fact]
	public void Soldier_StartsLevel0_UntilALevelIsUnlocked_ThenShowsTheSelection()
	{
		Click("Soldier");
		Assert.True(Shown("LoadingPanel"));
		Assert.Equal(GamemodeManager.Modes.Soldier, Game.CurrentMode);
		// Finishing level 0 sets level 1, and SetLevel then unlocks it. UpdateScreen shows the
		// buttons up to and including the unlocked count, so Level0 and Level1 are shown while
		// Level2 stays hidden.
		Click("NextLevel");
		Click("MainMenu");
		Click("Soldier");
		Assert.True(Shown("LevelSelectionPanel"));
		Assert.True(Shown("Level1"));
		Assert.False(Shown("Level2"));
	}

	[Fact]
	public void LevelSelected_StartsThatLevel()
	{
		// The value is stored before reloading so that GamemodeManager's Awake reads 3 unlocked
		// levels.
		PlayerPrefs.SetInt("TotalLevelsUnlocked", 3);
		Scene.Load();
		Click("Beach");
		PlayerManager.Instance.CurLevelScore = 7;
		Click("Level3");
		Assert.True(Shown("LoadingPanel"));
		Assert.True(Shown("Gun"));
		Assert.Equal(3, Game.CurrentLevel);
		Assert.Equal(0, PlayerManager.Instance.CurLevelScore);
	}

	[Fact]
	public void NextLevel_StartsTheNextLevelAndPays_AfterTheLastOpensTheStore()
	{
		Click("Soldier");
		Click("NextLevel");
		Assert.Equal(1, Game.CurrentLevel);
		// A level pays LevelReward, 100 by default. LevelMoney stores it under "Money" and writes
		// it to the label.
		Assert.Equal(100, PlayerPrefs.GetInt("Money"));
		Assert.Equal("100", Text("MoneyLabel"));
		// Level 29 is the last of the 30 Soldier levels: the test expects no advance and no extra
		// pay. For Beach, level 24 is the last, and the test expects the developer page to open.
		Game.CurrentLevel = 29;
		Click("NextLevel");
		Assert.Equal(29, Game.CurrentLevel);
		Assert.Equal(100, Game.CurrentMoney);
		Game.CurrentMode = GamemodeManager.Modes.Beach;
		Game.CurrentLevel = 24;
		Click("NextLevel");
		Assert.Equal(24, Game.CurrentLevel);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer", Output.ToString());
	}

	[Fact]
	public void RetryLevel_StartsTheSameLevelAgain()
	{
		Click("Soldier");
		Click("NextLevel");
		PlayerManager.Instance.CurLevelScore = 9;
		Click("RetryLevel");
		Assert.Equal(1, Game.CurrentLevel);
		Assert.Equal(0, PlayerManager.Instance.CurLevelScore);
	}

	[Fact]
	public void FireWeapon_PlaysFire_AimWeapon_TogglesTheScope()
	{
		Click("FireWeapon");
		Assert.Equal("Fire", Find("Gun").GetComponent<Animation>().Played.Last());
		Click("AimWeapon");
		Assert.True(Shown("Scope"));
		Click("AimWeapon");
		Assert.False(Shown("Scope"));
	}

	[Fact]
	public void BackscreenNo_ClosesThePanel_BackscreenYes_Quits()
	{
		bool quit = false;
		// The handler is kept so it can be removed afterwards, because quitting is static and
		// would otherwise outlive this test.
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		Find("BackscreenPanel").SetActive(true);
		Click("BackscreenNo");
		Assert.False(Shown("BackscreenPanel"));
		Assert.False(quit);
		Click("BackscreenYes");
		Application.quitting -= onQuit;
		Assert.True(quit);
	}

	[Theory]
	[InlineData("Options", "OptionsPanel", null)]
	[InlineData("ShopButton", "ShopScreenPanel", "300")]
	[InlineData("PauseMenu", "PauseScreenPanel", null)]
	[InlineData("GamePauseS", "GamePauseScreenPanel", null)]
	public void Overlay_OpensAboveTheScreenAndPauses(string inButton, string inPanel, string inMoneyLabel)
	{
		// Money is set so the shop case can expect the label to read "300". The other overlays
		// expect null, meaning the label was never written.
		Game.CurrentMoney = 300;
		Click(inButton);
		Assert.True(Shown(inPanel));
		Assert.True(Shown("MainMenuPanel"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(inMoneyLabel, Text("MoneyLabel"));
	}

	[Theory]
	[InlineData("MoreGames", "OpenURL https://play.google.com/store/apps/developer")]
	[InlineData("BackscreenRate", "OpenURL https://play.google.com/store/apps/details")]
	[InlineData("TwitterShare", "score%20of%2012%20and%20killed%203%20")]
	public void Page_Opens(string inButton, string inUrl)
	{
		// The share case expects 12 and 3 inside URL-encoded text, where %20 stands for a space.
		PlayerManager.Instance.CurLevelScore = 12;
		PlayerManager.Instance.TotalAIKilled = 3;
		Click(inButton);
		Assert.Contains(inUrl, Output.ToString());
	}

	[Fact]
	public void AskRate_YesOpensTheStore_BothAnswersCloseItAndAreLogged()
	{
		Find("AskRatePanel").SetActive(true);
		Click("AskRateYes");
		Assert.False(Shown("AskRatePanel"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details", Output.ToString());
		Assert.Contains("LogEvent AskRateResponse Yes", Output.ToString());
		Find("AskRatePanel").SetActive(true);
		Click("CloseAskRate");
		Assert.False(Shown("AskRatePanel"));
		Assert.Contains("LogEvent AskRateResponse No", Output.ToString());
	}

	[Fact]
	public void EnterModeSelection_ThenForceStartMission()
	{
		Click("EnterModeSelection");
		Assert.True(Shown("ModeSelectionPanel"));
		Click("ForceStartMission");
		Assert.True(Shown("IngamePanel"));
		Assert.False(Shown("ModeSelectionPanel"));
	}

	[Fact]
	public void Movement_PlaysStances_TurnsAround_AndCyclesPositions()
	{
		foreach(string button in new[] { "SetProne", "SetCrouch", "SetStand", "Jump", "Turn180", "SetNextPos" })
		{
			Click(button);
		}
		// Turn180 and SetNextPos play no clip, so only four clips are expected. SetNextPos moves
		// the player from position 0 to position 1, at z 5.
		Assert.Equal(new[] { "Prone", "Crouch", "Stand", "Jump" }, Find("Player").GetComponent<Animation>().Played);
		Assert.Equal(new Vector3(0, 180, 0), Find("Camera").transform.rotation.eulerAngles);
		Assert.Equal(new Vector3(0, 0, 5), PlayerManager.Instance.PlayerPosition);
		Click("SetNextPos");
		// Two more steps go 1 → 2 → 0, because the index wraps modulo the three positions.
		Click("SetNextPos");
		Assert.Equal(new Vector3(0, 0, 0), PlayerManager.Instance.PlayerPosition);
	}

	[Fact]
	public void BuyWeapon_WithEqualMoney_PaysEquipsAndSaves_WithLessChangesNothing()
	{
		// Shop3 costs 500 × 3 = 1500, so 1499 is one short and nothing should change.
		Game.CurrentMoney = 1499;
		Click("Shop3");
		Assert.Equal(1499, Game.CurrentMoney);
		Assert.True(Shown("Rifle0"));
		Game.CurrentMoney = 1500;
		Click("Shop3");
		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
		Assert.Equal("0", Text("MoneyLabel"));
		Assert.True(Shown("Rifle3"));
		Assert.False(Shown("Rifle0"));
		Assert.True(Shown("Selected3"));
		// The bought rifle 3 is saved under IsRifle2Buy, one below its index, which is the key
		// that ShopManager.Start reads back.
		Assert.Equal(1, PlayerPrefs.GetInt("IsRifle2Buy"));
	}

	[Fact]
	public void SelectWeapon_EquipsAnOwnedRifle_ABoughtOneAfterARestart()
	{
		// IsRifle4Buy marks rifle 5 as bought, so after the reload ShopManager.Start turns Shop5
		// into a select button. Shop4 stays a buy button, and with no money Rifle4 stays hidden.
		PlayerPrefs.SetInt("IsRifle4Buy", 1);
		Scene.Load();
		Click("Shop1");
		Assert.True(Shown("Selected1"));
		Click("Shop5");
		Assert.True(Shown("Rifle5"));
		Assert.False(Shown("Rifle1"));
		Click("Shop4");
		Assert.False(Shown("Rifle4"));
	}

	[Theory]
	[InlineData(GamemodeManager.Modes.Soldier, 28, "Next Level", true)]
	[InlineData(GamemodeManager.Modes.Soldier, 29, "Thanks for playing!", false)]
	[InlineData(GamemodeManager.Modes.Beach, 23, "Next Level", true)]
	[InlineData(GamemodeManager.Modes.Beach, 24, "All beach mode missions completed!", true)]
	public void LevelEnd_ShowsTheNextStep(GamemodeManager.Modes inMode, int inLevel, string inLabel, bool inReplay)
	{
		Game.CurrentMode = inMode;
		Game.CurrentLevel = inLevel;
		Find("LevelEndPanel").SetActive(true);
		Assert.Equal(inLabel, Text("NextLevelLabel"));
		Assert.Equal(inReplay, Shown("RetryLevel"));
		Assert.Equal(inReplay, Shown("MoreGames"));
		Assert.Equal(!inReplay, Shown("MoreNewGames"));
	}

	[Fact]
	public void ControlSwitch_TapEasesOverSavesAndApplies_ARestartLoadsIt()
	{
		GameObject toggle = Find("ControlSwitch");
		// A press and release with no movement, followed by a click, counts as a tap. After one
		// 1/30 s frame the slider is expected midway, and after six frames, 0.2 s in all, at the
		// end.
		toggle.SendMessage("OnPress", true);
		toggle.SendMessage("OnPress", false);
		toggle.SendMessage("OnClick");
		Scene.Frame(1f / 30);
		Assert.InRange(toggle.GetComponent<UISlider>().value, 0.1f, 0.9f);
		for(int i = 0; i < 5; i++)
		{
			Scene.Frame(1f / 30);
		}
		Assert.Equal("(Joystick)", Text("ControlLabel"));
		Assert.Equal(1, PlayerPrefs.GetInt("ControlMethod"));
		Assert.True(Shown("JoystickControls"));
		Assert.False(Shown("ButtonControls"));
		Scene.Load();
		Assert.Equal(1, Find("ControlSwitch").GetComponent<UISlider>().value);
		Assert.True(Shown("JoystickControls"));
	}

	[Fact]
	public void ControlSwitch_DragSnapsToTheNearerEnd_AndItsClickDoesNotToggleBack()
	{
		GameObject toggle = Find("ControlSwitch");
		toggle.SendMessage("OnPress", true);
		// A value of 0.6 is past the middle, so it is expected to snap to 1; the click that
		// follows the drag must not flip it back.
		toggle.GetComponent<UISlider>().value = 0.6f;
		toggle.SendMessage("OnPress", false);
		toggle.SendMessage("OnClick");
		for(int i = 0; i < 6; i++)
		{
			Scene.Frame(1f / 30);
		}
		Assert.Equal(1, toggle.GetComponent<UISlider>().value);
		Assert.Equal(GamemodeManager.ControlMethods.Joystick, Game.SelectedControlMethod);
	}

	[Fact]
	public void Cover_FirstPickForward_ThenNearest_SkipsCoverInUse_RefusesBadIds()
	{
		// The player stands at the origin; covers at (-4,0,10), (0,0,15) and (4,0,20).
		CoverManager covers = CoverManager.Instance;
		Assert.Equal(-1, covers.GetNearestCover(new Vector3(0, 0, 5)));
		Assert.Equal(0, covers.GetNearestCover(new Vector3(0, 0, 5), false));
		// Seen from (0,0,12), the covers lie about 4.47, 3 and 8.94 away, so cover 1 is nearest.
		// Once it is in use, cover 0 is next.
		Assert.Equal(1, covers.GetNearestCover(new Vector3(0, 0, 12)));
		covers.SetCoverUseState(1, true);
		Assert.Equal(0, covers.GetNearestCover(new Vector3(0, 0, 12)));
		covers.SetCoverUseState(0, true);
		covers.SetCoverUseState(2, true);
		Assert.Equal(-1, covers.GetNearestCover(new Vector3(0, 0, 12), false));
		covers.SetCoverUseState(-1, false);
		covers.SetCoverUseState(3, false);
		Assert.Null(covers.GetTransformByID(-1));
		Assert.Null(covers.GetTransformByID(3));
	}

	[Fact]
	public void KeyT_QueuesTheDebugClipOnce()
	{
		// The key is added once; Frame clears it after the first tick, so the clip is expected to
		// be queued only once.
		Input.KeysDown.Add(KeyCode.T);
		Scene.Frame(1f / 30);
		Scene.Frame(1f / 30);
		Assert.Equal(new[] { "T-pose" }, Find("SoldierModel").GetComponent<Animation>().Played);
	}

	[Fact]
	public void Drag_TurnsTheCamera_PitchHeldToMinus80To35()
	{
		GameObject area = Find("DragArea");
		Transform camera = Find("Camera").transform;
		camera.rotation = Quaternion.Euler(new Vector3(350, 0, 0));
		// Hiding and showing the area runs its OnEnable again, now with the camera at pitch 350.
		area.SetActive(false);
		area.SetActive(true);
		area.SendMessage("OnDrag", new Vector2(10, 20));
		// The test expects pitch 350 to count as -10, so a y drag of 20 gives 10, and an x drag of
		// 10 gives yaw -10. Larger drags stop at 35 and -80.
		Assert.Equal(new Vector3(10, -10, 0), camera.rotation.eulerAngles);
		area.SendMessage("OnDrag", new Vector2(0, 100));
		Assert.Equal(35, camera.rotation.eulerAngles.x);
		area.SendMessage("OnDrag", new Vector2(0, -500));
		Assert.Equal(-80, camera.rotation.eulerAngles.x);
	}

	[Fact]
	public void DontDestroyOnLoad_KeepsTheManagers()
	{
		// The stub's DontDestroyOnLoad records its target in KeptOnLoad, so the component on
		// Managers should be found there.
		Assert.Contains(Find("Managers").GetComponent<DontDestroyOnLoad>(), UnityEngine.Object.KeptOnLoad);
	}
}
