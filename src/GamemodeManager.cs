using UnityEngine;

/// <summary>
/// Scene singleton holding the game mode, level, money and control method; loads them from
/// PlayerPrefs on Awake.
/// </summary>
public class GamemodeManager : MonoBehaviour 
{
	public enum Modes
	{
		None,
		Soldier,
		Zombie,
		Beach,
	}

	public enum ControlMethods
	{
		Buttons,
		Joystick,
	}

	public static GamemodeManager Instance;
	public Modes CurrentMode;
	public int CurrentLevel;
	public int TotalLevelsUnlocked;
	public int ZombieHighscore;
	public int CurrentMoney;
	public int SelectedWeapon;
	public ControlMethods SelectedControlMethod;
	public GameObject ButtonControls;
	public GameObject JoystickControls;

	void Awake()
	{
		Instance = this;
		TotalLevelsUnlocked = PlayerPrefs.GetInt("TotalLevelsUnlocked");
		ZombieHighscore = PlayerPrefs.GetInt("ZombieHighscore");
		CurrentMoney = PlayerPrefs.GetInt("Money");
		SelectedControlMethod = (PlayerPrefs.GetInt("ControlMethod")==1?ControlMethods.Joystick:ControlMethods.Buttons);
	}

	/// <summary>
	/// With inRestart the running level is left, so that it starts again.
	/// </summary>
	public void SetMode(Modes inMode, bool inRestart = false)
	{
		CurrentMode = inMode;
		if(inRestart)
		{
			PlayerManager.Instance.PlayerExitLevel();
		}
	}

	/// <summary>
	/// Reaching a level above the unlocked ones unlocks it.
	/// </summary>
	public void SetLevel(int inLevel)
	{
		CurrentLevel = inLevel;
		if(inLevel > TotalLevelsUnlocked)
		{
			TotalLevelsUnlocked = inLevel;
			PlayerPrefs.SetInt("TotalLevelsUnlocked", inLevel);
		}
	}

	public void ShopUpdate()
	{
		PlayerPrefs.SetInt("Money", CurrentMoney);
	}

	public void UpdateControlMethod()
	{
		ButtonControls.SetActive(SelectedControlMethod == ControlMethods.Buttons);
		JoystickControls.SetActive(SelectedControlMethod == ControlMethods.Joystick);
	}
}
