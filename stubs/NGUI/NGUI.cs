// Stand-in for the NGUI widgets the scripts use: their values are kept, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color= Color.white;
}

public class UILabel : UIWidget
{
	public string text= "";
}

public class UITweener : MonoBehaviour
{
	public float tweenFactor;

	public void PlayForward()
	{
		enabled= true;
	}

	public void ResetToBeginning()
	{
		tweenFactor= 0f;
	}
}

public class UIRoot : MonoBehaviour
{
}
