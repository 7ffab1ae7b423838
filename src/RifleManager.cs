using UnityEngine;

/// <summary>
/// Scene singleton showing the equipped rifle.
/// </summary>
public class RifleManager : MonoBehaviour 
{
	public static RifleManager Instance;
	public GameObject[] Rifles;
	public int CurrentRifle;

	void Awake()
	{
		Instance = this;
	}

	public void ChangeRifle()
	{
		for(int i = 0; i < Rifles.Length; i++)
		{
			Rifles[i].SetActive(i == CurrentRifle);
		}
	}
}
