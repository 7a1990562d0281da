using UnityEngine;

public class AccelerometerManager : MonoBehaviour
{
	public static AccelerometerManager Instance;
	// The device's tilt that tilt steering takes as level.
	public Vector3 CalibrationAngle {get; set;}

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
	}

	public void SetCalibrationAngle()
	{
		CalibrationAngle= Input.acceleration;
	}
}
