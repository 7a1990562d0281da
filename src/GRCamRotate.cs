/*
 * Spins this object 0.3 degrees about its up axis every frame.
 */
using UnityEngine;

public class GRCamRotate : MonoBehaviour
{

    void Update()
    {
        transform.Rotate(Vector3.up * 0.3f);
    }
}
