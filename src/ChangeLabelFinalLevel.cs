/*
 * Sets the level-end button label and buttons each time this object is enabled, from the current
 * mode and level. In Soldier mode the last of 30 levels (CurrentLevel 29) shows a thanks label and
 * swaps the more-games and replay buttons for MoreNewButton; Beach ends at 25 and changes only the
 * label. Other modes change nothing.
 */
using UnityEngine;


public class ChangeLabelFinalLevel : MonoBehaviour {
	public UILabel ButtonLabel;
	public GameObject ButtonFinal;
	public GameObject ButtonNext;
	public GameObject MoreGames;
	public GameObject ReplayButton;
	public GameObject MoreNewButton;

	// Use this for initialization
	void OnEnable () 
	{		
		switch(GamemodeManager.Instance.CurrentMode)
		{
		case GamemodeManager.Modes.Soldier:
			if(GamemodeManager.Instance.CurrentLevel+1 >= 30)
			{
				ButtonLabel.text = "Thanks for playing!";
				MoreGames.SetActive(false);
				ReplayButton.SetActive(false);
				MoreNewButton.SetActive(true);
			}
			else
			{
				ButtonLabel.text = "Next Level";
				MoreGames.SetActive(true);
				ReplayButton.SetActive(true);
				MoreNewButton.SetActive(false);
			}
			break;
		case GamemodeManager.Modes.Beach:
			if(GamemodeManager.Instance.CurrentLevel+1 >= 25)
			{
				ButtonLabel.text = "All beach mode missions completed!";
			}
			else
			{
				ButtonLabel.text = "Next Level";
			}
			break;
		}
	}
}
