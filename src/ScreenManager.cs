using UnityEngine;

/// <summary>
/// Scene singleton showing one screen panel at a time, or an overlay above it.
/// </summary>
public class ScreenManager : MonoBehaviour 
{
	public enum Screens
	{
		MainMenu,
		ModeSelection,
		LevelSelection,
		Loading,
		Ingame,
		PauseScreen,
		GamePauseScreen,
		Options,
		ShopScreen,
		Backscreen,
		AskRate,
	}

	public static ScreenManager Instance;
	/// <summary>
	/// One panel per screen, in the order of Screens.
	/// </summary>
	public GameObject[] ScreenPanels;

	void Awake()
	{
		Instance = this;
	}

	public void SetScreen(Screens inScreen)
	{
		for(int i = 0; i < ScreenPanels.Length; i++)
		{
			ScreenPanels[i].SetActive(i == (int)inScreen);
		}
	}

	/// <summary>
	/// Shows or hides one panel only; inPause stops game time while it is open.
	/// </summary>
	public void SetOverlay(Screens inScreen, bool inShow, bool inPause)
	{
		ScreenPanels[(int)inScreen].SetActive(inShow);
		Time.timeScale = (inPause?0:1);
	}
}
