using UnityEngine;

/// <summary>
/// Scene singleton for the shop: a bought rifle's button selects it, and a mark shows the selected
/// rifle.
/// </summary>
public class ShopManager : MonoBehaviour 
{
	public static ShopManager Instance;
	public ButtonHandler[] WeaponButtons;
	public GameObject[] SelectedMarks;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// Rifle n was bought when IsRifle(n-1)Buy is 1, as BuyWeapon writes it.
		for(int n = 2; n < 6; n++)
		{
			if(PlayerPrefs.GetInt("IsRifle" + (n-1) + "Buy") == 1)
			{
				UpdateButton(n);
			}
		}
	}

	public void UpdateButton(int inWeapon)
	{
		WeaponButtons[inWeapon].SelectedAction = ButtonHandler.ButtonAction.SelectWeapon;
	}

	public void WeaponSelected(int inWeapon)
	{
		for(int i = 0; i < SelectedMarks.Length; i++)
		{
			SelectedMarks[i].SetActive(i == inWeapon);
		}
	}
}
