using UnityEngine;

// The car.
public class VehicleHandler : MonoBehaviour
{
	public Rigidbody SelfRigidbody;
	public VehicleTireEffects SelfVehicleTireEffects;
	public VehicleAudio SelfVehicleAudio;
	public float Damage;

	// In metres per second along the car's forward, so negative in reverse.
	public float GetSpeed()
	{
		return Vector3.Dot(SelfRigidbody.velocity, transform.forward);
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
