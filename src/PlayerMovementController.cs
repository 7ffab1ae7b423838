using UnityEngine;

/// <summary>
/// Scene singleton on the player object: stances, jump, and moving between fixed positions.
/// </summary>
public class PlayerMovementController : MonoBehaviour 
{
	public static PlayerMovementController Instance;
	public Transform[] Positions;
	private int CurrentPosition;

	void Awake()
	{
		Instance = this;
	}

	public void SetProne()
	{
		GetComponent<Animation>().Play("Prone");
	}

	public void SetCrouch()
	{
		GetComponent<Animation>().Play("Crouch");
	}

	public void SetStand()
	{
		GetComponent<Animation>().Play("Stand");
	}

	public void DoJump()
	{
		GetComponent<Animation>().Play("Jump");
	}

	/// <summary>
	/// After the last position the player goes back to the first.
	/// </summary>
	public void SetNextPos()
	{
		CurrentPosition = (CurrentPosition + 1) % Positions.Length;
		transform.position = Positions[CurrentPosition].position;
	}
}
