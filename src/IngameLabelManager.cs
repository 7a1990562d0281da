/*
 * Keeps the first instance woken as Instance; UpdateLabel sets the text of the Labels entry at the
 * LabelType's value.
 */
using UnityEngine;
using System.Collections.Generic;

public class IngameLabelManager : MonoBehaviour
{
	public enum LabelType
	{
		Siren
	}

	public static IngameLabelManager Instance;
	// One label a LabelType, in the enum's order.
	public List<UILabel> Labels= new List<UILabel>();

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
	}

	public void UpdateLabel(LabelType Type, string Text)
	{
		Labels[(int)Type].text= Text;
	}
}
