// Stand-in for the analytics server: each event is written to the log.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics Instance;

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
	}

	public void LogEvent(string Category, string Action, string Label, long Value)
	{
		Debug.Log("GoogleAnalytics: " + Category + " | " + Action + " | " + Label + " | " + Value);
	}
}
