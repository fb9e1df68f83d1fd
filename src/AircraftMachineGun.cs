using UnityEngine;

/// <summary>
/// The jet's gun: while the fire input is held it fires a "Weapons/Bullet" every 0.1 s along its
/// own axis, with its AudioSource looping, until the ammunition runs out.
/// </summary>
public class AircraftMachineGun : AircraftWeapon
{
    private bool firing;
    private float nextShot;

    public override void FireStart()
    {
        if (Ammo > 0)
        {
            firing = true;
            nextShot = 0f;
            Level.ActiveLevel.WeaponsUsed.Add(WeaponName);
            Level.ActiveLevel.LastWeaponsUsed.Add(WeaponName);
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().Play();
        }
    }

    public override void FireEnd()
    {
        firing = false;
        GetComponent<AudioSource>().Stop();
    }

    public override void Fire()
    {
        if (Ammo > 0)
        {
            GameObject round = (GameObject)Object.Instantiate(Resources.Load("Weapons/Bullet"), transform.position, transform.rotation);
            Bullet bullet = round.GetComponentInChildren<Bullet>();
            // The rounds leave the muzzle on top of the jet's own speed.
            bullet.Speed += Level.ActiveLevel.ActiveAircraft.Velocita;
            bullet.Launch(Level.ActiveLevel.ActiveAircraft.name);
            Ammo--;
        }
        base.Fire();
    }

    void FixedUpdate()
    {
        if (!firing)
        {
            return;
        }
        nextShot -= Time.deltaTime;
        if (nextShot <= 0f)
        {
            nextShot = 0.1f;
            Fire();
            if (Ammo <= 0)
            {
                FireEnd();
            }
        }
    }
}
