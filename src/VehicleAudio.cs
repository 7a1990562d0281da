using UnityEngine;

// A vehicle's siren sources; any may be empty.
public class VehicleAudio : MonoBehaviour
{
	public AudioSource StingerSiren;
	public AudioSource WailSiren;
	public AudioSource YelpSiren;
}
