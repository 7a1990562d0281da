/*
 * Tracks the player's vehicles as a singleton. It keeps the active index into Vehicles, converts
 * that vehicle's speed to mph for the speedometer, adds up the odometer in miles and saves it to
 * PlayerPrefs, drains fuel by distance, and unlocks vehicles once the total reaches their mileage
 * requirement. Update runs only while in-game and drives the labels, fuel and unlock checks, while
 * FixedUpdate records the rigidbody velocities that RestoreLastPlayerVelocities puts back.
 * Switching vehicles moves the new container to the old one's pose and saves the choice. The siren
 * methods cycle through siren types and stop every siren before starting the chosen one.
 */
using UnityEngine;
using System.Collections.Generic;

public class VehicleManager : MonoBehaviour {
	/// <summary>
	/// Set by the first instance to run Awake; later instances leave it unchanged.
	/// </summary>
	public static VehicleManager Instance;

    public enum SirenTypes
    {
        None,
        Stinger,
        Wail,
        Yelp,
    }

    //UI
   public UILabel IngameSpeedometerLabel;
   public UILabel IngameTotalDriveDistanceLabel;
   /// <summary>
   /// Last text written to the distance label; Update compares the formatted total with it, so the
   /// label is rewritten only when the two-decimal text changes.
   /// </summary>
   string LastDriveDistance = "";
	
    public List<VehicleData> Vehicles = new List<VehicleData>();
    /// <summary>
    /// Index into Vehicles, starting at 0; every GetActiveVehicle call reads it, so it must stay
    /// within the list's range.
    /// </summary>
    public int ActiveVehicleId { get; set; }

    /// <summary>
    /// Lifetime miles, loaded from and saved to the DriveDistance PlayerPrefs key;
    /// TotalDriveDistanceSession gets the same increments but is neither loaded nor saved here.
    /// </summary>
    public float TotalDriveDistance { get; set; }
    public float TotalDriveDistanceSession { get; set; }
    /// <summary>
    /// Signed rounded speed last shown, starting at -1; Update relabels only when the rounded speed
    /// differs from it.
    /// </summary>
    int LastSpeed = -1;


	void Awake () {
		Instance = Instance == null ? this : Instance;

        // Loaded before the unlock loop because CanUseVehicle compares requirements against this
        // total.
        TotalDriveDistance = PlayerPrefs.GetFloat("DriveDistance", 0.0f);
	
		//Unlock vehicles, the player should already have met the requirements
		for(int i = 0; i < Vehicles.Count; i++)
		{
			// Unlocks vehicles whose requirement was already met, without the message and flash
			// that Update shows for new unlocks.
			if(!Vehicles[i].IsUnlocked &&
			   CanUseVehicle(i))
			{
				Vehicles[i].IsUnlocked = true;
			}
		}
	}

    void OnApplicationQuit()
    {
        //Save drive distance
        SaveDriveDistance();
    }
    /// <summary>
    /// Saves on both pause and resume, since isPaused is not checked.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        //Save drive distance
        SaveDriveDistance();
    }

    public void SaveDriveDistance()
    {
        PlayerPrefs.SetFloat("DriveDistance", TotalDriveDistance);
        // Writes the prefs to disk now rather than waiting for the application to quit.
        PlayerPrefs.Save();
    }

    #region UI
    //Changes the speedometer to the speed
    public void UpdateSpeedLabel(int Speed)
    {
		// Returns before LastSpeed is recorded, so without a label Update keeps calling this
		// whenever the rounded speed differs from -1.
		if(IngameSpeedometerLabel==null) {
			return;
		}
		
		LastSpeed = Speed;
        // Abs shows reverse speed as positive, e.g. -12 displays as "12 mph", while LastSpeed
        // keeps the sign.
        IngameSpeedometerLabel.text = Mathf.Abs(Speed) + " mph";
    }
    //Changes the drive distance label to the distance
    public void UpdateDriveDistanceLabel(string Distance)
    {
		if(IngameTotalDriveDistanceLabel==null) {
			return;
		}
		
    	LastDriveDistance = Distance;
        IngameTotalDriveDistanceLabel.text = Distance + " miles";
    }
    #endregion

    /// <summary>
    /// Filled every FixedUpdate so RestoreLastPlayerVelocities can reapply the values from the last
    /// physics step.
    /// </summary>
    Vector3 LastVelocity;
    Vector3 LastAngularVelocity;
    public void RestoreLastPlayerVelocities()
    {
        //Hack to make sure the attached player doesn't fly away once its level is loaded
        Rigidbody ActiveRb = GetActiveVehicle().SelfRigidbody;
        ActiveRb.velocity = LastVelocity;
        ActiveRb.angularVelocity = LastAngularVelocity;
    }

    void FixedUpdate()
    {
        //Save velocities
        Rigidbody ActiveRb = GetActiveVehicle().SelfRigidbody;
        // With no rigidbody on the active vehicle, the previously stored velocities are kept.
        if (ActiveRb != null)
        {
            LastVelocity = ActiveRb.velocity;
            LastAngularVelocity = ActiveRb.angularVelocity;
        }
    }

    void Update()
    {
        // Outside the game, the odometer, fuel drain, labels and unlocks all stand still.
        if (!ScreenManager.Instance.IsIngame())
            return;

        VehicleData ActiveVehicle = GetActiveVehicle();
        float OdometerAdditive = 0;

        //Update speedometer
        float Speed = Instance.GetSpeed();
        if (ActiveVehicle.CarScript != null)
        {
            // Speed is in mph, so dividing by 3600 gives miles per second. Example: 60 mph for a
            // 0.02 s frame adds 60 / 3600 * 0.02 ≈ 0.00033 miles. Reversing counts as driving too.
            OdometerAdditive = Mathf.Abs(Speed) / 60.0f / 60.0f * Time.deltaTime;

            // The camera override follows the car's third-person forward only while its tires skid
            // and is cleared otherwise; bikes never change it.
            if (ActiveVehicle.CarScript.SelfVehicleTireEffects.IsTiresSkidding())
            {
                //Override the camera velocity while the tires skid
                CameraManager.Instance.EnableOverrideVelocity(ActiveVehicle.Camera3rdPersonTransform.forward);
            }
            else
            {
                CameraManager.Instance.DisableOverrideVelocity();
            }

            //Speedometer
            if (Mathf.RoundToInt(Speed) != LastSpeed)
            {
                UpdateSpeedLabel(Mathf.RoundToInt(Speed));
            }
        }
        else if (ActiveVehicle.BikeScript != null)
        {
            // Same mph-to-miles conversion as for cars.
            OdometerAdditive = Mathf.Abs(Speed) / 60.0f / 60.0f * Time.deltaTime;

            //Speedometer
            if (Mathf.RoundToInt(Speed) != LastSpeed)
            {
                UpdateSpeedLabel(Mathf.RoundToInt(Speed));
            }
        }

        //Odometer
        if (TotalDriveDistance.ToString("F2") != LastDriveDistance)
        {
            UpdateDriveDistanceLabel(TotalDriveDistance.ToString("F2"));
        }

        // A vehicle with neither a car nor a bike script adds 0, so distance, fuel and unlocks do
        // not change.
        TotalDriveDistance += OdometerAdditive;
        TotalDriveDistanceSession += OdometerAdditive;

		// On Android TV builds the distance still grows but no fuel is drained.
		if(!GameManager.Instance.IsAndroidTVBuild) {
			FuelManager.Instance.DrainFuel(OdometerAdditive);
		}
		
		//Check new vehicle unlocks
		for (int i = 0; i < Vehicles.Count; i++)
		{
			// IsUnlocked is set at once, so the message and select-button flash fire only on the
			// frame a vehicle's requirement is first met.
			if (!Vehicles[i].IsUnlocked &&
			   CanUseVehicle(i))
			{
				Vehicles[i].IsUnlocked = true;
				IngameMessageManager.Instance.ShowMessage("New car unlocked!\n" + Vehicles[i].BikeName, 5.0f, 1.0f, true);
				GameManager.Instance.SetIngameBikeSelectFlashState(true);
			}
		}
    }

    public bool CanUseVehicle(int VehicleId)
    {
        // Example: with 50 miles required, a total of 49.99 returns false and 50.00 returns true.
        return TotalDriveDistance >= Vehicles[VehicleId].MilageNeededToUse;
    }
    public float MilesNeededVehicle(int VehicleId)
    {
        // Goes negative once the requirement is met, e.g. 50 - 62.5 = -12.5.
        return Vehicles[VehicleId].MilageNeededToUse - TotalDriveDistance;
    }

    public void LoadSavedVehicleSelection()
    {
        int SavedVehicleId = SaveDataManager.Instance.PlayerAnalytics.LastSelectedVehicleID;
        // Goes through OnVehicleChanged, so the saved id gets the same count check and container
        // swap.
        OnVehicleChanged(SavedVehicleId); //this saves
    }

    public void OnVehicleChanged(int NewVehicleId)
    {
        //Save odometer
        SaveDriveDistance();

        int OldActiveVehicleId = ActiveVehicleId;

        // Only ids below Vehicles.Count are accepted; others log a warning and leave the active
        // vehicle unchanged.
        if (Vehicles.Count > NewVehicleId)
        {
            ActiveVehicleId = NewVehicleId;

            // The old container is turned off, and the new one is placed at its position and
            // rotation before activation, so play goes on from the same spot. Choosing the current
            // id turns the same container off and on in place.
            if (OldActiveVehicleId >= 0)
            {
                //Update active vehicle and deactivate old one
                VehicleData NewActiveVehicle = GetActiveVehicle();
                VehicleData OldActiveVehicle = Vehicles[OldActiveVehicleId];

                OldActiveVehicle.Container.SetActive(false);

                NewActiveVehicle.Container.transform.position = OldActiveVehicle.Container.transform.position;
                NewActiveVehicle.Container.transform.rotation = OldActiveVehicle.Container.transform.rotation;
                NewActiveVehicle.Container.SetActive(true);

                //Update the camera to follow the new vehicle
                CameraManager.Instance.SetFollowTarget(NewActiveVehicle.Camera3rdPersonTransform);
            }

            //Save selected vehicle
            SaveDataManager.Instance.PlayerAnalytics.LastSelectedVehicleID = NewVehicleId;
            // Saves only the analytics data that holds LastSelectedVehicleID.
            SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics);
        }
        else
        {
            Debug.LogWarning("Selected player vehicle does not exist in the PlayerVehicles list!");
        }
    }

    public VehicleData GetActiveVehicle()
    {
        // List indexing throws when ActiveVehicleId is out of range.
        return Vehicles[ActiveVehicleId];
    }

    public void NextSiren()
    {
        VehicleData ActiveVehicle = GetActiveVehicle();

        //Cycle to next siren
        switch (ActiveVehicle.ActiveSirenType)
        {
            case SirenTypes.Stinger:
                ChangeSirenType(SirenTypes.Wail);
                break;
            case SirenTypes.Wail:
                ChangeSirenType(SirenTypes.Yelp);
                break;
            case SirenTypes.Yelp:
                ChangeSirenType(SirenTypes.None);
                break;
            case SirenTypes.None:
                ChangeSirenType(SirenTypes.Stinger);
                break;
        }
    }

    public bool IsActiveVehicleSirenOn()
    {
        if (!HasActiveVehicleGotSiren())
            return false;

        return GetActiveVehicle().ActiveSirenType != SirenTypes.None;
    }

    public bool HasActiveVehicleGotSiren()
    {
        VehicleData ActiveVehicle = GetActiveVehicle();

        //Check siren prefabs
        if (ActiveVehicle.BikeScript != null)
        {
            // Only a missing StingerSiren counts as having no siren; Wail and Yelp are not
            // checked. A vehicle without BikeScript is treated as a car, so its CarScript must be
            // set.
            if (ActiveVehicle.BikeScript.BikeSounds.StingerSiren == null)
                return false;
        }
        else
        {
            if (ActiveVehicle.CarScript.SelfVehicleAudio.StingerSiren == null)
                return false;
        }

        return true;
    }

    public void ChangeSirenType(SirenTypes Type)
    {
        VehicleData ActiveVehicle = GetActiveVehicle();

        //Check siren prefabs
        if (ActiveVehicle.BikeScript != null)
        {
            // Forces None when the vehicle has no stinger source, the same test
            // HasActiveVehicleGotSiren uses.
            if (ActiveVehicle.BikeScript.BikeSounds.StingerSiren == null)
                Type = SirenTypes.None;
        }
        else
        {
            if (ActiveVehicle.CarScript.SelfVehicleAudio.StingerSiren == null)
                Type = SirenTypes.None;
        }

        ActiveVehicle.ActiveSirenType = Type;

        //Pick the sound of the new siren
        SoundManager.SoundList NewSirenType = SoundManager.SoundList.SirenStinger;
        switch (Type)
        {
            case SirenTypes.Stinger:
                NewSirenType = SoundManager.SoundList.SirenStinger;
                break;
            case SirenTypes.Wail:
                NewSirenType = SoundManager.SoundList.SirenWail;
                break;
            case SirenTypes.Yelp:
                NewSirenType = SoundManager.SoundList.SirenYelp;
                break;
            case SirenTypes.None:
                //No additional action needed
                break;
        }

        //Update the siren label
        if(IngameLabelManager.Instance != null)
        {
            // Passes an empty string whatever the new type is; IngameLabelManager.Instance may be
            // null, so it is checked first.
            IngameLabelManager.Instance.UpdateLabel(IngameLabelManager.LabelType.Siren, "");
        }

        //Disable all sirens
        for (int i = 0; i < Vehicles.Count; i++)
        {
            if (Vehicles[i].BikeScript != null)
            {
                BikeControl LoopVehicleScript = Vehicles[i].BikeScript;
                if (LoopVehicleScript.BikeSounds != null)
                {
                    if (LoopVehicleScript.BikeSounds.StingerSiren != null)
                    {
                        LoopVehicleScript.BikeSounds.StingerSiren.Stop();
                    }
                    if (LoopVehicleScript.BikeSounds.WailSiren != null)
                    {
                        LoopVehicleScript.BikeSounds.WailSiren.Stop();
                    }
                    if (LoopVehicleScript.BikeSounds.YelpSiren != null)
                    {
                        LoopVehicleScript.BikeSounds.YelpSiren.Stop();
                    }
                }
            }
            else if (Vehicles[i].CarScript != null)
            {
                VehicleHandler LoopVehicleScript = Vehicles[i].CarScript;
                if (LoopVehicleScript.SelfVehicleAudio != null)
                {
                    if (LoopVehicleScript.SelfVehicleAudio.StingerSiren != null)
                    {
                        LoopVehicleScript.SelfVehicleAudio.StingerSiren.Stop();
                    }
                    if (LoopVehicleScript.SelfVehicleAudio.WailSiren != null)
                    {
                        LoopVehicleScript.SelfVehicleAudio.WailSiren.Stop();
                    }
                    if (LoopVehicleScript.SelfVehicleAudio.YelpSiren != null)
                    {
                        LoopVehicleScript.SelfVehicleAudio.YelpSiren.Stop();
                    }
                }
            }
        }

        //Enable new siren
        if (Type != SirenTypes.None)
        {
            if (ActiveVehicle.BikeScript != null)
            {
                //Turn on current siren
                switch (NewSirenType)
                {
                    case SoundManager.SoundList.SirenStinger:
                        if (ActiveVehicle.BikeScript.BikeSounds.StingerSiren != null)
                        {
                            ActiveVehicle.BikeScript.BikeSounds.StingerSiren.Play();
                            ActiveVehicle.Siren.SetSirenState(true);
                        }
                        break;
                    case SoundManager.SoundList.SirenWail:
                        if (ActiveVehicle.BikeScript.BikeSounds.WailSiren != null)
                        {
                            ActiveVehicle.BikeScript.BikeSounds.WailSiren.Play();
                            ActiveVehicle.Siren.SetSirenState(true);
                        }
                        break;
                    case SoundManager.SoundList.SirenYelp:
                        if (ActiveVehicle.BikeScript.BikeSounds.YelpSiren != null)
                        {
                            ActiveVehicle.BikeScript.BikeSounds.YelpSiren.Play();
                            ActiveVehicle.Siren.SetSirenState(true);
                        }
                        break;
                }
            }
            else
            {
                //Turn on current siren
                switch (NewSirenType)
                {
                    case SoundManager.SoundList.SirenStinger:
                        if (ActiveVehicle.CarScript.SelfVehicleAudio.StingerSiren != null)
                        {
                            ActiveVehicle.CarScript.SelfVehicleAudio.StingerSiren.Play();
                            ActiveVehicle.Siren.SetSirenState(true);
                        }
                        break;
                    case SoundManager.SoundList.SirenWail:
                        if (ActiveVehicle.CarScript.SelfVehicleAudio.WailSiren != null)
                        {
                            ActiveVehicle.CarScript.SelfVehicleAudio.WailSiren.Play();
                            ActiveVehicle.Siren.SetSirenState(true);
                        }
                        break;
                    case SoundManager.SoundList.SirenYelp:
                        if (ActiveVehicle.CarScript.SelfVehicleAudio.YelpSiren != null)
                        {
                            ActiveVehicle.CarScript.SelfVehicleAudio.YelpSiren.Play();
                            ActiveVehicle.Siren.SetSirenState(true);
                        }
                        break;
                }
            }
        }
        else
        {
            // None turns the siren state off, which requires ActiveVehicle.Siren to be set.
            ActiveVehicle.Siren.SetSirenState(false);
        }
    }

    public float GetSpeed()
    {
        VehicleData ActiveVehicle = GetActiveVehicle();

        float Speed = 0;

        if (ActiveVehicle.CarScript != null)
        {
            // 2.23694 is the number of mph in one metre per second, e.g. 10 m/s becomes about
            // 22.37 mph.
            Speed = ActiveVehicle.CarScript.GetSpeed() * 2.23694f;
        }
        else if (ActiveVehicle.BikeScript != null)
        {
            Speed = ActiveVehicle.BikeScript.Speed * 2.23694f;
        }

        // Returns 0 when the vehicle has neither a car nor a bike script.
        return Speed;
    }

    public void FlipVehicle()
    {
        VehicleData ActiveVehicle = GetActiveVehicle();

        //Flipping a vehicle is the same as respawning. Just trigger a level reset
        if (ActiveVehicle.CarScript != null)
        {
            GameManager.Instance.CleanupLevel();
            GameManager.Instance.EnterGame();
        }
        else if (ActiveVehicle.BikeScript != null)
        {
            GameManager.Instance.CleanupLevel();
            GameManager.Instance.EnterGame();
        }
    }

    public void RepairVehicle()
    {
        VehicleData ActiveVehicle = GetActiveVehicle();

        // Only cars are repaired; GetActiveVehicle is read a second time but returns the same
        // entry.
        if (ActiveVehicle.CarScript != null)
        {
            GetActiveVehicle().CarScript.RepairVehicle();
        }
        else if (ActiveVehicle.BikeScript != null)
        {
            //Bikes can't get damaged
        }
    }
}
