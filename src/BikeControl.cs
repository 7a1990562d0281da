using UnityEngine;

// The bike, on the object with its rigidbody.
public class BikeControl : MonoBehaviour
{
	public BikeSounds BikeSounds;
	public BikeAnimation SelfBikeAnimation;

	// In metres per second along the bike's forward, so negative in reverse.
	public float Speed {get{return Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward);}}
}
