using UnityEngine;

/// <summary>
/// Scene singleton showing and firing the gun model.
/// </summary>
public class GunManager : MonoBehaviour 
{
	public static GunManager Instance;
	public GameObject GunModel;

	void Awake()
	{
		Instance = this;
	}

	public void HideGunModel(bool inHide)
	{
		GunModel.SetActive(!inHide);
	}

	public void FireWeapon()
	{
		GunModel.GetComponent<Animation>().Play("Fire");
	}
}
