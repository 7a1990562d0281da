/*
 * Reports whether the object is below WaterHeight, zero by default.
 */
using UnityEngine;

public class WaterDetectionHandler : MonoBehaviour
{
	public float WaterHeight= 0f;

	public bool IsInWater {get{return transform.position.y<WaterHeight;}}
}
