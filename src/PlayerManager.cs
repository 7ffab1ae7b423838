using UnityEngine;

/// <summary>
/// Scene singleton on the player object: the level's score and kills, and the money paid per level.
/// </summary>
public class PlayerManager : MonoBehaviour 
{
	public static PlayerManager Instance;
	public int CurLevelScore;
	public int TotalAIKilled;
	public DragMoveCam DraggableCamera;
	public UILabel MoneyLabel;
	public int LevelReward = 100;

	public Vector3 PlayerPosition
	{
		get { return transform.position; }
	}

	void Awake()
	{
		Instance = this;
	}

	public void PlayerExitLevel()
	{
		CurLevelScore = 0;
		TotalAIKilled = 0;
	}

	public void LevelMoney()
	{
		GamemodeManager.Instance.CurrentMoney += LevelReward;
		GamemodeManager.Instance.ShopUpdate();
		MoneyLabelUpdate();
	}

	public void MoneyLabelUpdate()
	{
		MoneyLabel.text = GamemodeManager.Instance.CurrentMoney.ToString();
	}
}
