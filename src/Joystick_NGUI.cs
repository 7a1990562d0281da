/*
 * Keeps one thumb as Instance; ResetPosition recentres it and zeroes both touch axes in
 * InputManager.
 */
using UnityEngine;

// The on-screen joystick's thumb.
public class Joystick_NGUI : MonoBehaviour
{
	public static Joystick_NGUI Instance;

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
	}

	public void ResetPosition()
	{
		transform.localPosition= Vector3.zero;
		InputManager.Instance.SetAxis("Horizontal_TouchInput", 0f);
		InputManager.Instance.SetAxis("Vertical_TouchInput", 0f);
	}
}
