using UnityEngine;

/// <summary>
/// Scene singleton for the aim: the scope overlay is on while aiming.
/// </summary>
public class GameCameraManager : MonoBehaviour 
{
	public static GameCameraManager Instance;
	public GameObject ScopeOverlay;

	void Awake()
	{
		Instance = this;
	}

	public void ToggleAimMode()
	{
		ScopeOverlay.SetActive(!ScopeOverlay.activeSelf);
	}

	public void ResetAim()
	{
		ScopeOverlay.SetActive(false);
	}
}
