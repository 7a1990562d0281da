using UnityEngine;

public class VehicleTireEffects : MonoBehaviour
{
	public Rigidbody SelfRigidbody;
	// Sideways speed in metres per second above which the tires skid.
	public float SkidSlip= 3f;

	public bool IsTiresSkidding()
	{
		return Mathf.Abs(Vector3.Dot(SelfRigidbody.velocity, SelfRigidbody.transform.right))>SkidSlip;
	}
}
