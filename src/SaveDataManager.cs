/*
 * Keeps the player's settings and analytics. Awake reads each field from its own PlayerPrefs int
 * key, and SaveSingle writes one group back and saves. Bools are stored as 1 or 0 and enums as
 * their number. Missing keys give control method 0, right-handed, no controls chosen and vehicle
 * 0.
 */
using UnityEngine;

public class SaveDataManager : MonoBehaviour
{
	public enum SaveDataTypes
	{
		SavedData_Settings,
		SavedData_Analytics
	}

	public static SaveDataManager Instance;
	public PlayerSettings PlayerSettings= new PlayerSettings();
	public PlayerAnalytics PlayerAnalytics= new PlayerAnalytics();

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;

		PlayerSettings.ControlMethod= (GameManager.ControlMethods)PlayerPrefs.GetInt("ControlMethod", 0);
		PlayerSettings.IsRightHanded= PlayerPrefs.GetInt("IsRightHanded", 1)==1;
		PlayerAnalytics.HasSelectedControls= PlayerPrefs.GetInt("HasSelectedControls", 0)==1;
		PlayerAnalytics.LastSelectedVehicleID= PlayerPrefs.GetInt("LastSelectedVehicleID", 0);
	}

	public void SaveSingle(SaveDataTypes Type)
	{
		switch(Type)
		{
			case SaveDataTypes.SavedData_Settings:
				PlayerPrefs.SetInt("ControlMethod", (int)PlayerSettings.ControlMethod);
				PlayerPrefs.SetInt("IsRightHanded", PlayerSettings.IsRightHanded?1:0);
				break;
			case SaveDataTypes.SavedData_Analytics:
				PlayerPrefs.SetInt("HasSelectedControls", PlayerAnalytics.HasSelectedControls?1:0);
				PlayerPrefs.SetInt("LastSelectedVehicleID", PlayerAnalytics.LastSelectedVehicleID);
				break;
		}

		// Runs for any type, so a value outside the enum still saves.
		PlayerPrefs.Save();
	}
}
