// Stand-in for the cross-promotion banner service: resets are written to the log.
using UnityEngine;

public class IAS_Manager : MonoBehaviour
{
	public static IAS_Manager Instance;

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
	}

	public void ResetMainBanners()
	{
		Debug.Log("IAS_Manager: main banners reset");
	}

	public void ResetBackscreenBanners()
	{
		Debug.Log("IAS_Manager: backscreen banners reset");
	}
}
