/// <summary>
/// The weapons an aircraft carries: a number of ground missiles of one type and an optional
/// external tank type (empty for none). Types are MngWeapon20 ids.
/// </summary>
[System.Serializable]
public class MngWeaponSet20
{
    public string GroundType;
    public int GroundCount;
    public string TankType;
}
