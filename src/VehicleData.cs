using UnityEngine;

// One player vehicle as VehicleManager lists it; a car has CarScript, a bike BikeScript.
[System.Serializable]
public class VehicleData
{
	public GameObject Container;
	public Transform Camera3rdPersonTransform;
	public Transform Camera1stPersonTransform;
	public Rigidbody SelfRigidbody;
	public VehicleHandler CarScript;
	public BikeControl BikeScript;
	public Siren Siren;
	public bool IsUnlocked;
	public string BikeName;
	public float MilageNeededToUse;
	public VehicleManager.SirenTypes ActiveSirenType;
}
