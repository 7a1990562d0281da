/*
 * Spawns and clears traffic on the active map. Each spawn copies a random prefab onto a random
 * lane point of that map, then activates and counts the copy. Despawning, or a map change,
 * destroys every copy and zeroes the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrafficLaneManager : MonoBehaviour
{
	public static TrafficLaneManager Instance;
	// Objects with VehicleRefData, copied into the map.
	public List<GameObject> TrafficPrefabs= new List<GameObject>();
	// One object a map, whose children are that map's lane points.
	public List<Transform> MapLanePoints= new List<Transform>();
	public int TotalAIVehicles {get; set;}
	List<GameObject> SpawnedTraffic= new List<GameObject>();

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
	}

	public void SpawnRandomTrafficVehicle()
	{
		Transform Lanes= MapLanePoints[GameManager.Instance.ActiveMapID];
		// Range excludes its upper bound, so any child can be picked; a map with no lane points
		// gives index 0, and GetChild throws.
		Transform LanePoint= Lanes.GetChild(Random.Range(0, Lanes.childCount));
		GameObject Vehicle= Instantiate(TrafficPrefabs[Random.Range(0, TrafficPrefabs.Count)], LanePoint.position, LanePoint.rotation);
		Vehicle.SetActive(true);
		SpawnedTraffic.Add(Vehicle);
		TotalAIVehicles++;
	}

	public void DespawnAllTraffic()
	{
		foreach(GameObject Vehicle in SpawnedTraffic)
		{
			Destroy(Vehicle);
		}

		SpawnedTraffic.Clear();
		TotalAIVehicles= 0;
	}

	public void OnActiveMapChange()
	{
		DespawnAllTraffic();
	}
}
