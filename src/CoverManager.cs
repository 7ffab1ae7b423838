/*
 * Keeps a list of cover points with an in-use flag and lets callers pick the nearest free one,
 * read its transform, and mark it taken or released. Indexes into CoverInfo are the IDs passed
 * between these methods, and invalid IDs are logged rather than thrown. AnimationQueueProperties
 * is a separate name-and-loop pair.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CoverData
{
	public Transform CoverTransform;
	public bool CoverInUse {get; set;}
}

public class CoverManager : MonoBehaviour 
{
	public static CoverManager Instance;
	public List <CoverData> CoverInfo = new List<CoverData>();

	void Awake()
	{
		Instance = this;
	}
	
	// Returns the ID of the nearest available cover
	// if RequireForward is true the first pick must be closer to the player than Position
	
	public int GetNearestCover(Vector3 Position, bool RequireForward = true)
	{
		// bestDist starts at -1, so no distance beats it and the first pick must come through the
		// bestID < 0 branch; after that, any strictly closer free cover replaces it, forward or
		// not. With a cover at 8 behind and one at 5 forward, RequireForward skips index 0 and
		// picks 1. Returns -1 if no free cover qualifies.
		int bestID = -1;
		float bestDist = -1;
		for(int i = 0; i<CoverInfo.Count; i++)
		{
			if(!CoverInfo[i].CoverInUse)
			{
				float ThisDist = Vector3.Distance(Position, CoverInfo[i].CoverTransform.position);
				bool ThisIsFowards = (Vector3.Distance(CoverInfo[i].CoverTransform.position, PlayerManager.Instance.PlayerPosition) < Vector3.Distance(Position, PlayerManager.Instance.PlayerPosition)? true:false);
				
				if(Vector3.Distance(Position, CoverInfo[i].CoverTransform.position) < bestDist || (bestID < 0 && (ThisIsFowards || !RequireForward)))
				{
					bestID = i;
					bestDist = ThisDist;
				}
			}
		}
		return bestID;
	}
	
	public Transform GetTransformByID(int ID)
	{
		if(ID >= 0 && ID < CoverInfo.Count && CoverInfo[ID] != null)
		{
			return CoverInfo[ID].CoverTransform;
		}
		Debug.Log("GetTransformByID - Cover ID " + ID + " was invalid!");
		return null;
	}
	
	public void SetCoverUseState(int ID, bool IsInUse)
	{
		if(ID >= 0 && ID < CoverInfo.Count && CoverInfo[ID] != null)
		{
			CoverInfo[ID].CoverInUse = IsInUse;
		}
		else
		{
			Debug.Log("SetCoverUseState - Cover ID " + ID + " was invalid!");
		}
	}
}

public class AnimationQueueProperties
{
	public string AnimationName;
	public bool Loop;
	public AnimationQueueProperties(string inAnimationName, bool inLoop = true)
	{
		this.AnimationName = inAnimationName;
		this.Loop = inLoop;
	}
}
