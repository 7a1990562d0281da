using UnityEngine;

public class FuelManager : MonoBehaviour
{
	public static FuelManager Instance;
	public float Fuel= 100f;
	public float MinFuel= 50f;
	public float FuelPerMile= 10f;

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
	}

	public void DrainFuel(float Miles)
	{
		float FuelBefore= Fuel;
		Fuel= Mathf.Max(Fuel-(Miles*FuelPerMile), 0f);

		// Running dry restarts the level through a refuel: EnterGame waits for the wanted interstitial and
		// then tops the tank up with SetMinFuel.
		if(FuelBefore>0f && Fuel<=0f)
		{
			GameManager.Instance.AnalyticsTotalRefuels++;
			GameManager.Instance.InterstitialWanted= true;
			GameManager.Instance.CleanupLevel();
			GameManager.Instance.EnterGame();
		}
	}

	public void SetMinFuel()
	{
		Fuel= Mathf.Max(Fuel, MinFuel);
	}
}
