// Stand-in for the phone's haptics, reached through the Android plug-in: the feedback asked for is written to the log.
using UnityEngine;

public class JarLoader
{
	public static void DoHapticFeedback(int FeedbackType)
	{
		Debug.Log("JarLoader: haptic feedback " + FeedbackType);
	}
}
