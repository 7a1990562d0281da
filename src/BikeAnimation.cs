using UnityEngine;

// The rider on the bike.
public class BikeAnimation : MonoBehaviour
{
	Vector3 StartPosition;
	Quaternion StartRotation;
	bool HasStartPose;

	void Awake()
	{
		StartPosition= transform.localPosition;
		StartRotation= transform.localRotation;
		HasStartPose= true;
	}

	// Puts the rider back on the bike in the pose it started in.
	public void Respawn()
	{
		if(HasStartPose)
		{
			transform.localPosition= StartPosition;
			transform.localRotation= StartRotation;
		}
	}
}
