using UnityEngine;

/// <summary>
/// Pressing T queues ReqAnimation on this object's Animation.
/// </summary>
public class DebugTestAnimations : MonoBehaviour {

	public string ReqAnimation = "T-pose";

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.T))
		{
			GetComponent<Animation>().PlayQueued(ReqAnimation);
		}
	}
}
