using UnityEngine;

/// <summary>
/// Scene singleton showing the buttons of the unlocked levels.
/// </summary>
public class LevelselectManager : MonoBehaviour 
{
	public static LevelselectManager Instance;
	public GameObject[] LevelButtons;

	void Awake()
	{
		Instance = this;
	}

	public void UpdateScreen()
	{
		for(int i = 0; i < LevelButtons.Length; i++)
		{
			LevelButtons[i].SetActive(i <= GamemodeManager.Instance.TotalLevelsUnlocked);
		}
	}
}
