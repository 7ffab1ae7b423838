/*
 * Rotates a camera rigidbody from UI drag deltas: OnEnable reads its current angles, each drag
 * adds scaled pitch and yaw with pitch clamped, and Turn180 adds half a turn of yaw.
 */
using UnityEngine;

public class DragMoveCam : MonoBehaviour {

	public UIRoot SelfUIRoot;
	public Rigidbody MainCamera;
	private Vector3 CurCamRotation;
	private bool HasDragStarted = false;
	private Vector2 DragStartOffset = Vector2.zero;

	void OnEnable () {
		CurCamRotation = MainCamera.transform.rotation.eulerAngles;
		// Euler x comes back in 0 to 360, so 350 becomes -10, which keeps the -80 to 35 clamp in
		// OnDrag working.
		if(CurCamRotation.x > 180f)
		{
			CurCamRotation.x -= 360f;
		}
	}
	
	void OnDrag(Vector2 Delta) 
	{
		CurCamRotation += new Vector3 (Delta.y / SelfUIRoot.pixelSizeAdjustment, -Delta.x / SelfUIRoot.pixelSizeAdjustment, 0);
		CurCamRotation = new Vector3(Mathf.Clamp(CurCamRotation.x, -80f, 35f), CurCamRotation.y, CurCamRotation.z);
		MainCamera.MoveRotation(Quaternion.Euler(CurCamRotation));
	}

	public void Turn180()
	{
		CurCamRotation += new Vector3(0, 180, 0);
		MainCamera.MoveRotation(Quaternion.Euler(CurCamRotation));
	}
	
}
