/*
 * Holds references to a car's horn audio, debug text, collider, AI handler, rigidbody, hazard
 * lights and wheels, and has no behavior of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class VehicleRefData : MonoBehaviour
{
    public AudioSource HornAudio;
    public TextMesh DebugText;
    public GameObject ColliderObj;
    public AICarHandler CarHandlerScript;
    public Rigidbody Rigidbody;
    public Transform HazardLightsOff;
    public Transform HazardLightsOn;
    public List<Transform> Wheels = new List<Transform>();
}
