/*
 * Marks this object to survive scene loads as soon as it wakes.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour 
{
	void Awake()
	{
		GameObject.DontDestroyOnLoad(this);
	}
}
