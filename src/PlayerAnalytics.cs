/// <summary>
/// Player facts SaveDataManager keeps, one PlayerPrefs int key each.
/// </summary>
[System.Serializable]
public class PlayerAnalytics
{
	public bool HasSelectedControls;
	public int LastSelectedVehicleID;
}
