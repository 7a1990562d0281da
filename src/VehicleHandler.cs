using UnityEngine;

// The car.
public class VehicleHandler : MonoBehaviour
{
	public Rigidbody SelfRigidbody;
	public VehicleTireEffects SelfVehicleTireEffects;
	public VehicleAudio SelfVehicleAudio;
	public float Damage;

	// In metres per second.
	public float GetSpeed()
	{
		return SelfRigidbody.velocity.magnitude;
	}

	public void RepairVehicle()
	{
		Damage= 0f;
	}

	public void ResetVehicle()
	{
		SelfRigidbody.velocity= Vector3.zero;
		SelfRigidbody.angularVelocity= Vector3.zero;
		RepairVehicle();
	}
}
