/*
 * Turns every listed siren light on or off at once; an empty list does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

// A vehicle's siren lights.
public class Siren : MonoBehaviour
{
	public List<GameObject> SirenLights= new List<GameObject>();

	public void SetSirenState(bool IsOn)
	{
		foreach(GameObject SirenLight in SirenLights)
		{
			SirenLight.SetActive(IsOn);
		}
	}
}
