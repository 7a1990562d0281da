using UnityEngine;

// A traffic car.
public class AICarHandler : MonoBehaviour
{
}
