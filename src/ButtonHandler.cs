/*
 * Turns a click on a UI button into game actions: OnClick passes the button's inspector-set
 * action, mode and number to RunEvent, whose switch calls the singleton managers for screens,
 * mode, level, weapons, camera, movement, banners and shop. EnterLevelSelect, NextLevel and
 * RetryLevel start a level by calling RunEvent again with LevelSelected and a level index. The
 * handler keeps no game state of its own; money, level, mode and highscore live in the managers
 * and PlayerPrefs.
 */
using UnityEngine;

public class ButtonHandler : MonoBehaviour 
{
	/// <summary>
	/// Unity saves each button's SelectedAction as the enum's integer value, so inserting or
	/// reordering members here changes the action every existing button runs; new members belong at
	/// the end.
	/// </summary>
	public enum ButtonAction
	{
		MainMenu,				// Wants to go back to main menu
		EnterLevelSelect, 		// Wants to go to level select screen / launch mission?
		MoreGames, 				// Wants to go to the more games web link
		LevelSelected,			// Wants to launch a mission for chosen level
		FireWeapon,				// Wants to fire the player weapon / interact
		AimWeapon,				// Wants to change weapon aim state
		NextLevel,				// Wants to go to next level
		RetryLevel,				// Wants to go retry last level
		BackscreenNo,			// Backscreen - No to quit
		BackscreenYes,			// Backscreen - Yes to quit
		BackscreenRate,			// Backscreen - Rate us
		Options,				// Opens Options panel
		TwitterShare,			// Shares Twitter Stuff.
		AskRateYes,				// Ask rate - Yes, opens the store page
		CloseAskRate,			// Ask rate - No, closes the panel
		AimZoomIn,
		AimZoonOut,
		EnterModeSelection,		// Enters the gamemode selecction screen.
		SetProne,				// Lie down on the ground
		SetCrouch,				// Duck
		SetStand,				// Stand tall
		Turn180,				// Turns the player around
		Jump,					// Jumps
		SetNextPos,				// Moves the player to the next position
		ForceStartMission,		// Starts the mission screen directly
		ShopButton,				// goto shop screen
		BuyWeapon,				// Buy weapon in shop
		SelectWeapon,			// Select weapon in shop
		PauseMenu,				// Opens Pause options
		GamePauseS,				// Opens pause controls
	}
	
	/// <summary>
	/// Inspector settings read on each click. AdditionalParam is the level index used by
	/// LevelSelected and by the Zombie branch of EnterLevelSelect. SelectedMode is read only by
	/// EnterLevelSelect.
	/// </summary>
	public ButtonAction SelectedAction;
	public GamemodeManager.Modes SelectedMode;
	public int AdditionalParam;
	
	private bool ispressed;
	/// <summary>
	/// ShopParam is the price that BuyWeapon checks and deducts; WeaponInt is the rifle index that
	/// BuyWeapon and SelectWeapon equip.
	/// </summary>
	public int ShopParam;
	public int WeaponInt;

	void OnClick()
	{
		RunEvent(SelectedAction, SelectedMode, AdditionalParam);
	}

	/// <summary>
	/// Takes action, mode and number as arguments instead of reading the fields, so a case can call
	/// it again with another action and level without touching the button's settings.
	/// </summary>
	void RunEvent(ButtonAction inSelectedAction, GamemodeManager.Modes inSelectedMode, int inAdditionalParam)
	{
		switch(inSelectedAction)
		{
		case ButtonAction.MainMenu:
			
			// The zombie highscore is updated only when leaving through this button and only on a
			// strictly higher score: 120 against a stored 100 writes 120 to the manager and to
			// PlayerPrefs, while 100 against 100 writes nothing.
			if(GamemodeManager.Instance.CurrentMode == GamemodeManager.Modes.Zombie)
			{
				if(PlayerManager.Instance.CurLevelScore > GamemodeManager.Instance.ZombieHighscore)
				{
					GamemodeManager.Instance.ZombieHighscore = PlayerManager.Instance.CurLevelScore;
					PlayerPrefs.SetInt("ZombieHighscore", PlayerManager.Instance.CurLevelScore);
				}
			}
			
			// Mode is reset to None and the pause overlay closed before the main menu is shown;
			// the player leaves the level last.
			GamemodeManager.Instance.SetMode(GamemodeManager.Modes.None);
			GunManager.Instance.HideGunModel(true);
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.PauseScreen, false, false);
			ScreenManager.Instance.SetScreen(ScreenManager.Screens.MainMenu);
			PlayerManager.Instance.PlayerExitLevel();
			break;
		case ButtonAction.EnterLevelSelect:
			GunManager.Instance.HideGunModel(true);
			GameCameraManager.Instance.ResetAim();
			// The chosen mode is applied before the branch below, and main banners are reset for
			// every mode.
			GamemodeManager.Instance.SetMode(inSelectedMode);
			IAS_Manager.Instance.ResetMainBanners(-1);
			
			switch(inSelectedMode)
			{
			case GamemodeManager.Modes.Soldier:
				// With no levels unlocked the selection screen is skipped and level 0 starts
				// directly, passing CurrentMode as read after the SetMode call above.
				if(GamemodeManager.Instance.TotalLevelsUnlocked <= 0)
				{
					RunEvent(ButtonAction.LevelSelected, GamemodeManager.Instance.CurrentMode, 0);						
				}
				else
				{
					ScreenManager.Instance.SetScreen(ScreenManager.Screens.LevelSelection);
					LevelselectManager.Instance.UpdateScreen();
				}
				break;
			
			// Zombie mode has no level screen; it starts at once with this button's number as the
			// level index.
			case GamemodeManager.Modes.Zombie:
				RunEvent(ButtonAction.LevelSelected, inSelectedMode, inAdditionalParam);
				break;
			// Beach always opens level selection; Modes.None and any other mode leave this inner
			// switch with only the steps above done.
			case GamemodeManager.Modes.Beach:
				ScreenManager.Instance.SetScreen(ScreenManager.Screens.LevelSelection);
				LevelselectManager.Instance.UpdateScreen();
				break;
			}	
			break;
		case ButtonAction.MoreGames:
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			break;
		// Shared level start: banners are reset, the gun model shown, the level index stored, the
		// current mode applied again with its second argument true, and the Loading screen shown.
		// The mode argument of this call is not read here.
		case ButtonAction.LevelSelected:
			IAS_Manager.Instance.ResetBackscreenBanners();
			IAS_Manager.Instance.ResetMainBanners(-1);
			GunManager.Instance.HideGunModel(false);
			GamemodeManager.Instance.SetLevel(inAdditionalParam);
			GamemodeManager.Instance.SetMode(GamemodeManager.Instance.CurrentMode, true);
			ScreenManager.Instance.SetScreen(ScreenManager.Screens.Loading);
			break;
		case ButtonAction.FireWeapon:
			GunManager.Instance.FireWeapon();
			break;
		case ButtonAction.AimWeapon:
			GameCameraManager.Instance.ToggleAimMode();
			break;
		// Example in Beach mode: at CurrentLevel 23 the test is 24 < 25, so level 24 starts; at
		// CurrentLevel 24 the test 25 < 25 fails. LevelMoney and the resets run after the
		// recursive LevelSelected call has already switched to Loading.
		case ButtonAction.NextLevel:
			// Thirty levels, 25 in Beach mode; past the last one the store page opens instead.
			if(GamemodeManager.Instance.CurrentLevel+1 < (GamemodeManager.Instance.CurrentMode == GamemodeManager.Modes.Beach ? 25 : 30))
			{
				RunEvent(ButtonAction.LevelSelected, GamemodeManager.Instance.CurrentMode, GamemodeManager.Instance.CurrentLevel+1);						
				PlayerManager.Instance.LevelMoney();
				IAS_Manager.Instance.ResetMainBanners(-1);
				IAS_Manager.Instance.ResetBackscreenBanners();
				GameCameraManager.Instance.ResetAim();
			}
			else
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			}
			break;
		case ButtonAction.RetryLevel:
				// Retry restarts the same level index through LevelSelected, then resets the aim.
				RunEvent(ButtonAction.LevelSelected, GamemodeManager.Instance.CurrentMode, GamemodeManager.Instance.CurrentLevel);	
				GameCameraManager.Instance.ResetAim();				
			break;
			
		case ButtonAction.BackscreenNo:
			// Declining to quit closes the back overlay and resets both banner sets.
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.Backscreen, false, false);
			IAS_Manager.Instance.ResetBackscreenBanners();
			IAS_Manager.Instance.ResetMainBanners(-1);
			break;
		case ButtonAction.BackscreenYes:
			Application.Quit();
			IAS_Manager.Instance.ResetBackscreenBanners();
			IAS_Manager.Instance.ResetMainBanners(-1);
			break;
		case ButtonAction.BackscreenRate:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.snipersoldiermarksmenshooter");
			break;
		case ButtonAction.Options:
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.Options, true, true);
			break;
		case ButtonAction.ShopButton:
			// The money label is refreshed before the shop overlay opens, so it shows the current
			// balance.
			PlayerManager.Instance.MoneyLabelUpdate();
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.ShopScreen, true, true);
			break;
		case ButtonAction.TwitterShare:
			// The tweet text uses %20 for spaces; the score and kill count are appended as plain
			// integers, which need no encoding.
			Application.OpenURL("https://twitter.com/intent/tweet?text=I%20just%20got%20a%20score%20of%20" +
					PlayerManager.Instance.CurLevelScore + "%20and%20killed%20"
					+ PlayerManager.Instance.TotalAIKilled +
					"%20undead%20in%20Sniper%20Shooting%203D!&url=https://play.google.com/store/apps/details?id=com.example.SniperShooting3D");
			break;
		case ButtonAction.AskRateYes:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.snipersoldiermarksmenshooter");
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.AskRate, false, false);
			// Both answers to the rate prompt close the same overlay and log one analytics event
			// whose value is Yes or No.
			GoogleAnalytics.Instance.LogEvent("AskRateResponse", "Yes");
			break;
		case ButtonAction.CloseAskRate:
			ScreenManager.Instance.SetOverlay(ScreenManager.Screens.AskRate, false, false);
			GoogleAnalytics.Instance.LogEvent("AskRateResponse", "No");
			IAS_Manager.Instance.ResetMainBanners(-1);
			IAS_Manager.Instance.ResetBackscreenBanners();
			break;
		case ButtonAction.PauseMenu:
				ScreenManager.Instance.SetOverlay(ScreenManager.Screens.PauseScreen, true, true);		
			break;
		case ButtonAction.GamePauseS:
				ScreenManager.Instance.SetOverlay(ScreenManager.Screens.GamePauseScreen, true, true);		
			break;
		case ButtonAction.EnterModeSelection:
			ScreenManager.Instance.SetScreen(ScreenManager.Screens.ModeSelection);
			IAS_Manager.Instance.ResetMainBanners(-1);
			break;
		case ButtonAction.SetProne:
			PlayerMovementController.Instance.SetProne();
			break;
		case ButtonAction.SetCrouch:
			PlayerMovementController.Instance.SetCrouch();
			break;
		case ButtonAction.SetStand:
			PlayerMovementController.Instance.SetStand();
			break;
		case ButtonAction.Turn180:
			PlayerManager.Instance.DraggableCamera.Turn180();
			break;
		case ButtonAction.Jump:
			PlayerMovementController.Instance.DoJump();
			break;
		case ButtonAction.SetNextPos:
			PlayerMovementController.Instance.SetNextPos();
			break;
		case ButtonAction.ForceStartMission:
			ScreenManager.Instance.SetScreen(ScreenManager.Screens.Ingame);
			break;
		case ButtonAction.BuyWeapon:
			// A purchase needs money at least equal to the price, so 500 against a price of 500
			// succeeds and leaves 0; with less, only a log line is written and nothing changes.
			if(GamemodeManager.Instance.CurrentMoney >= ShopParam)
			{
				GamemodeManager.Instance.CurrentMoney -= ShopParam;
				GamemodeManager.Instance.ShopUpdate();
				GamemodeManager.Instance.SelectedWeapon = WeaponInt;
				PlayerManager.Instance.MoneyLabelUpdate();
				RifleManager.Instance.CurrentRifle = WeaponInt;
				RifleManager.Instance.ChangeRifle();
				// Only WeaponInt 2 to 5 save a purchase flag, and each key number is one less than
				// the index (2 saves IsRifle1Buy). Any other index still takes the money and
				// equips the rifle but saves no flag and leaves the shop buttons as they are.
				switch(WeaponInt)
				{
				case 2:
					PlayerPrefs.SetInt("IsRifle1Buy", 1);
					ShopManager.Instance.UpdateButton(2);
					ShopManager.Instance.WeaponSelected(2);
					break;
				case 3:
					PlayerPrefs.SetInt("IsRifle2Buy", 1);
					ShopManager.Instance.UpdateButton(3);
					ShopManager.Instance.WeaponSelected(3);
					break;
				case 4:
					PlayerPrefs.SetInt("IsRifle3Buy", 1);
					ShopManager.Instance.UpdateButton(4);
					ShopManager.Instance.WeaponSelected(4);
					break;
				case 5:
					PlayerPrefs.SetInt("IsRifle4Buy", 1);
					ShopManager.Instance.UpdateButton(5);
					ShopManager.Instance.WeaponSelected(5);
					break;
				}
			}else{
				Debug.Log("No Money");
			}
			
			break;
		case ButtonAction.SelectWeapon:
			// Equips the rifle and marks it selected in the shop, with no price check or money
			// change.
			RifleManager.Instance.CurrentRifle = WeaponInt;
			RifleManager.Instance.ChangeRifle();
			ShopManager.Instance.WeaponSelected(WeaponInt);
			
			break;
		}
	}
}
