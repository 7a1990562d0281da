// Stand-in for the ad network's interstitials: nothing is fetched. A load is under way for a frame, then the ad is
// ready and, where it was wanted visible, shown to the log and counted.
using UnityEngine;

public class AdMob_Manager : MonoBehaviour
{
	public static AdMob_Manager Instance;
	public bool IntIsReady {get; set;}
	public bool IntIsLoading {get; set;}
	public bool IntWantedVisible {get; set;}

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
	}

	public void LoadInterstitial(bool WantedVisible, bool IsForced)
	{
		IntWantedVisible= WantedVisible;
		IntIsReady= false;
		IntIsLoading= true;
	}

	void Update()
	{
		if(!IntIsLoading)
		{
			return;
		}

		IntIsLoading= false;
		IntIsReady= true;
		if(IntWantedVisible)
		{
			Debug.Log("AdMob_Manager: interstitial shown");
			GameManager.Instance.AnalyticsTotalInterstitialImpressions++;
		}
	}

	public void CancelInterstitial()
	{
		IntIsLoading= false;
		IntIsReady= false;
		Debug.Log("AdMob_Manager: interstitial cancelled");
	}
}
