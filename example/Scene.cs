/*
 * Builds the game's whole scene in code into the shared Objects list, links each manager's fields
 * to the objects it drives, and then acts as the engine: Load sends Awake to every object,
 * OnEnable to the shown ones and Start to every object, all through SendMessage. Frame then runs
 * one tick. Load has to run before Frame and before Find, and calling it again throws away the old
 * scene. Objects are looked up by name, so names double as the handles that tests and links use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scene built in code, as the editor would hold it, and the engine's calls on it.
/// </summary>
public static class Scene
{
	public static List<GameObject> Objects = new List<GameObject>();

	public static GameObject Find(string inName)
	{
		// List.Find gives the first object added under that name, or null when none matches.
		return Objects.Find(o => o.name == inName);
	}

	static GameObject Add(string inName, bool inShown = true)
	{
		GameObject created = new GameObject(inName);
		// Sets the flag directly instead of calling SetActive, so no OnEnable or OnDisable is sent
		// while building; the shown objects get OnEnable together at the end of Load.
		created.activeSelf = inShown;
		Objects.Add(created);
		return created;
	}

	static ButtonHandler Button(string inName, ButtonHandler.ButtonAction inAction, bool inShown = true)
	{
		ButtonHandler button = Add(inName, inShown).AddComponent<ButtonHandler>();
		button.SelectedAction = inAction;
		return button;
	}

	/// <summary>
	/// Builds the scene, then sends Awake to every object, OnEnable to the shown ones and Start to
	/// every object.
	/// </summary>
	public static void Load()
	{
		// Clearing lets a repeated Load start empty. Resetting timeScale undoes a pausing overlay
		// left open by an earlier run.
		Objects.Clear();
		Time.timeScale = 1;
		GameObject managers = Add("Managers");
		GamemodeManager gamemode = managers.AddComponent<GamemodeManager>();
		ScreenManager screens = managers.AddComponent<ScreenManager>();
		GameCameraManager cameras = managers.AddComponent<GameCameraManager>();
		GunManager guns = managers.AddComponent<GunManager>();
		RifleManager rifles = managers.AddComponent<RifleManager>();
		LevelselectManager levels = managers.AddComponent<LevelselectManager>();
		ShopManager shop = managers.AddComponent<ShopManager>();
		CoverManager covers = managers.AddComponent<CoverManager>();
		managers.AddComponent<DontDestroyOnLoad>();
		gamemode.ButtonControls = Add("ButtonControls");
		gamemode.JoystickControls = Add("JoystickControls", false);
		screens.ScreenPanels = new GameObject[11];
		for(int i = 0; i < 11; i++)
		{
			// The enum value's name gives the panel name; for example, i = 2 gives
			// "LevelSelectionPanel". Only panel 0, MainMenuPanel, starts shown. The count of 11
			// matches the 11 members of Screens, in the same order.
			screens.ScreenPanels[i] = Add((ScreenManager.Screens)i + "Panel", i == 0);
		}
		cameras.ScopeOverlay = Add("Scope", false);
		guns.GunModel = Add("Gun", false);
		guns.GunModel.AddComponent<Animation>();
		rifles.Rifles = new GameObject[6];
		shop.WeaponButtons = new ButtonHandler[6];
		shop.SelectedMarks = new GameObject[6];
		for(int i = 0; i < 6; i++)
		{
			rifles.Rifles[i] = Add("Rifle" + i, i == 0);
			// Shop0 and Shop1 start as select buttons, and Shop2 to Shop5 start as buy buttons.
			// The price is 500 times the index, so Shop3 costs 1500.
			shop.WeaponButtons[i] = Button("Shop" + i, i < 2 ? ButtonHandler.ButtonAction.SelectWeapon : ButtonHandler.ButtonAction.BuyWeapon);
			shop.WeaponButtons[i].ShopParam = 500 * i;
			shop.WeaponButtons[i].WeaponInt = i;
			shop.SelectedMarks[i] = Add("Selected" + i, i == 0);
		}
		levels.LevelButtons = new GameObject[30];
		for(int i = 0; i < 30; i++)
		{
			// All 30 level buttons start hidden. Their AdditionalParam carries the level number.
			ButtonHandler level = Button("Level" + i, ButtonHandler.ButtonAction.LevelSelected, false);
			level.AdditionalParam = i;
			levels.LevelButtons[i] = level.gameObject;
		}
		for(int i = 0; i < 3; i++)
		{
			covers.CoverInfo.Add(new CoverData { CoverTransform = Add("Cover" + i).transform });
			// The covers are placed at (-4,0,10), (0,0,15) and (4,0,20).
			covers.CoverInfo[i].CoverTransform.position = new Vector3(4 * i - 4, 0, 10 + 5 * i);
		}

		GameObject player = Add("Player");
		player.AddComponent<Animation>();
		PlayerMovementController movement = player.AddComponent<PlayerMovementController>();
		movement.Positions = new Transform[3];
		for(int i = 0; i < 3; i++)
		{
			movement.Positions[i] = Add("Position" + i).transform;
			// The player's positions lie along z at 0, 5 and 10.
			movement.Positions[i].position = new Vector3(0, 0, 5 * i);
		}
		PlayerManager playerManager = player.AddComponent<PlayerManager>();
		playerManager.MoneyLabel = Add("MoneyLabel").AddComponent<UILabel>();
		DragMoveCam drag = Add("DragArea").AddComponent<DragMoveCam>();
		drag.MainCamera = Add("Camera").AddComponent<Rigidbody>();
		drag.SelfUIRoot = Add("UIRoot").AddComponent<UIRoot>();
		playerManager.DraggableCamera = drag;

		foreach(ButtonHandler.ButtonAction action in Enum.GetValues(typeof(ButtonHandler.ButtonAction)))
		{
			// There is one button per action, named after it, such as "FireWeapon" or "NextLevel".
			Button(action.ToString(), action);
		}
		foreach(GamemodeManager.Modes mode in new[] { GamemodeManager.Modes.Soldier, GamemodeManager.Modes.Zombie, GamemodeManager.Modes.Beach })
		{
			// The three mode buttons share one action and differ only in SelectedMode.
			Button(mode.ToString(), ButtonHandler.ButtonAction.EnterLevelSelect).SelectedMode = mode;
		}
		GameObject controlSwitch = Add("ControlSwitch");
		controlSwitch.AddComponent<UISlider>();
		controlSwitch.AddComponent<ControlSwitchHandler>().SelectedControlLabel = Add("ControlLabel").AddComponent<UILabel>();
		ChangeLabelFinalLevel levelEnd = Add("LevelEndPanel", false).AddComponent<ChangeLabelFinalLevel>();
		levelEnd.ButtonLabel = Add("NextLevelLabel").AddComponent<UILabel>();
		// These lookups must come after the action loop above, which creates NextLevel, RetryLevel
		// and MoreGames; earlier they would give null.
		levelEnd.ButtonNext = Find("NextLevel");
		levelEnd.ReplayButton = Find("RetryLevel");
		levelEnd.MoreGames = Find("MoreGames");
		levelEnd.MoreNewButton = Button("MoreNewGames", ButtonHandler.ButtonAction.MoreGames, false).gameObject;
		GameObject soldierModel = Add("SoldierModel");
		soldierModel.AddComponent<Animation>();
		soldierModel.AddComponent<DebugTestAnimations>();

		// Awake runs on every object before any OnEnable or Start, so each Instance singleton is
		// set before another script reads it in Start.
		Objects.ForEach(o => o.SendMessage("Awake"));
		// The shown set is taken after every Awake has run, so it reflects any visibility Awake
		// changed.
		Objects.FindAll(o => o.activeSelf).ForEach(o => o.SendMessage("OnEnable"));
		Objects.ForEach(o => o.SendMessage("Start"));
	}

	/// <summary>
	/// One frame: Update on the shown objects, then the keys pressed for it are released.
	/// </summary>
	public static void Frame(float inDeltaTime)
	{
		// This is set before Update so scripts read this frame's length.
		RealTime.deltaTime = inDeltaTime;
		// The list of shown objects is taken once, before any Update runs; an object shown during
		// this frame first updates on the next one.
		Objects.FindAll(o => o.activeSelf).ForEach(o => o.SendMessage("Update"));
		// Clearing the keys makes GetKeyDown true for one frame only.
		Input.KeysDown.Clear();
	}
}
