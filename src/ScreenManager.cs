using UnityEngine;
using System.Collections.Generic;

public class ScreenManager : MonoBehaviour
{
	public enum ScreenType
	{
		Menu,
		Loading,
		Ingame,
		Pause,
		Backscreen,
		ControlSelect
	}

	public static ScreenManager Instance;
	// One screen object a ScreenType, in the enum's order.
	public List<GameObject> Screens= new List<GameObject>();
	public ScreenType CurrentScreen {get; set;}
	ScreenType PreviousScreen;

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
	}

	// A main screen replaces the current one, which is remembered; any other shows over it.
	public void SetScreen(ScreenType Type, bool IsMainScreen)
	{
		if(IsMainScreen && CurrentScreen!=Type)
		{
			Screens[(int)CurrentScreen].SetActive(false);
			PreviousScreen= CurrentScreen;
			CurrentScreen= Type;
		}

		Screens[(int)Type].SetActive(true);
	}

	// Hiding the current screen brings back the one it replaced.
	public void HideScreen(ScreenType Type)
	{
		Screens[(int)Type].SetActive(false);

		if(CurrentScreen==Type)
		{
			CurrentScreen= PreviousScreen;
			Screens[(int)CurrentScreen].SetActive(true);
		}
	}

	public bool IsIngame()
	{
		return CurrentScreen==ScreenType.Ingame;
	}
}
