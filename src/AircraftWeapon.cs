using UnityEngine;

/// <summary>
/// A weapon carried by the player's jet. The fire input calls FireStart when pressed and FireEnd
/// when released; each shot ends in Fire, which tells the level to refresh the weapon display.
/// The weapon's data (name, range, air or ground use, icon, ammunition) are set on the prefab or
/// by the level that builds the weapon.
/// </summary>
public class AircraftWeapon : MonoBehaviour
{
    public int Ammo;
    public string WeaponName = string.Empty;
    public float Range;
    public bool AirEnabled;
    public bool GroundEnabled;
    public Texture WeaponTexture;

    /// <summary>
    /// Weapons count their ammunition here; the base keeps the prefab's.
    /// </summary>
    public virtual void Start()
    {
    }

    /// <summary>
    /// One shot per press.
    /// </summary>
    public virtual void FireStart()
    {
        Fire();
    }

    public virtual void FireEnd()
    {
    }

    public virtual void Fire()
    {
        Level.ActiveLevel.RefreshWeapon();
    }

    public string GetAmmoText()
    {
        return Ammo.ToString();
    }
}
