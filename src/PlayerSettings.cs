/// <summary>
/// Player choices SaveDataManager loads and saves; right-handed unless saved otherwise.
/// </summary>
[System.Serializable]
public class PlayerSettings
{
	public GameManager.ControlMethods ControlMethod;
	public bool IsRightHanded= true;
}
