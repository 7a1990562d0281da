/*
 * Polls the keys the game reads and holds the touch axes. Update switches the UI mode once per
 * change: any of the four controller buttons, outside controller mode, calls SetControllerUIMode,
 * and a touch in controller mode calls SetTouchUIMode. The button getters hold only in the frame a
 * key goes down.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputManager : MonoBehaviour
{
	public static InputManager Instance;
	public bool IsControllerActive {get; set;}
	Dictionary<string, float> Axes= new Dictionary<string, float>();

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
	}

	void Update()
	{
		// A controller button switches the UI to controller mode; a touch switches it back.
		if(!IsControllerActive && (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.JoystickButton1) || Input.GetKeyDown(KeyCode.JoystickButton2) || Input.GetKeyDown(KeyCode.JoystickButton3)))
		{
			IsControllerActive= true;
			GameManager.Instance.SetControllerUIMode();
		}
		else if(IsControllerActive && Input.touchCount>0)
		{
			IsControllerActive= false;
			GameManager.Instance.SetTouchUIMode();
		}
	}

	public bool GetBackscreenKey()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}

	public bool GetTopButton()
	{
		return Input.GetKeyDown(KeyCode.JoystickButton3);
	}

	public bool GetRightButton()
	{
		return Input.GetKeyDown(KeyCode.JoystickButton1);
	}

	public void SetAxis(string AxisName, float Value)
	{
		Axes[AxisName]= Value;
	}

	public float GetAxis(string AxisName)
	{
		float Value;
		// An axis never set reads 0, TryGetValue's default.
		Axes.TryGetValue(AxisName, out Value);
		return Value;
	}
}
