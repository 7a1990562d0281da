using UnityEngine;

// The bike, on the object with its rigidbody.
public class BikeControl : MonoBehaviour
{
	public BikeSounds BikeSounds;
	public BikeAnimation SelfBikeAnimation;

	// In metres per second.
	public float Speed {get{return GetComponent<Rigidbody>().velocity.magnitude;}}
}
