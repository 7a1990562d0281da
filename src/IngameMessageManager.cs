/*
 * Shows one message at a time: ShowMessage starts a countdown of Duration plus FadeOutTime, and
 * Update runs it down, fading the alpha and clearing the text at zero.
 */
using UnityEngine;

public class IngameMessageManager : MonoBehaviour
{
	public static IngameMessageManager Instance;
	public UILabel MessageLabel;
	float TimeLeft;
	float FadeTime;

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
	}

	// Shows the text for Duration, then fades it over FadeOutTime and clears it, on unscaled time.
	public void ShowMessage(string Message, float Duration, float FadeOutTime, bool ReplaceCurrent)
	{
		if(!ReplaceCurrent && TimeLeft>0f)
		{
			return;
		}

		MessageLabel.text= Message;
		MessageLabel.color= Color.white;
		TimeLeft= Duration+FadeOutTime;
		FadeTime= FadeOutTime;
	}

	void Update()
	{
		if(TimeLeft<=0f)
		{
			return;
		}

		TimeLeft-= Time.unscaledDeltaTime;
		Color Faded= MessageLabel.color;
		// Duration 2 and FadeOutTime 1 give TimeLeft 3; alpha stays 1 until under 1 second
		// remains, then falls to 0.
		Faded.a= Mathf.Clamp01(TimeLeft/FadeTime);
		MessageLabel.color= Faded;

		if(TimeLeft<=0f)
		{
			MessageLabel.text= "";
		}
	}
}
