using UnityEngine;

/// <summary>
/// A round, or a flare when launched with no source. Launch sends it straight ahead at Speed for
/// LifeTime seconds. A round hitting a DestroyableElement destroys it, one hitting an aircraft
/// other than its source damages it (AircraftBase.Hit); any hit ends it. Flares hit nothing.
/// </summary>
public class Bullet : MonoBehaviour
{
    public float Speed = 900f;
    public float LifeTime = 2f;
    public int Damage = 10;

    private string source;
    private bool launched;

    public void Launch(string Source)
    {
        source = Source;
        launched = true;
        Destroy(gameObject, LifeTime);
    }

    void FixedUpdate()
    {
        if (!launched)
        {
            return;
        }
        float step = Speed * Time.deltaTime;
        RaycastHit hit;
        if (!string.IsNullOrEmpty(source) && Physics.Raycast(new Ray(transform.position, transform.forward), out hit, step) && hits(hit.collider))
        {
            launched = false;
            Destroy(gameObject);
            return;
        }
        transform.position += transform.forward * step;
    }

    private bool hits(Collider other)
    {
        AircraftBase aircraft = other.GetComponentInParent<AircraftBase>();
        if (aircraft != null)
        {
            if (aircraft.name == source)
            {
                return false;
            }
            aircraft.Hit(source, Damage);
            return true;
        }
        DestroyableElement element = other.GetComponentInParent<DestroyableElement>();
        if (element != null)
        {
            element.DestroyTarget(0f);
        }
        return true;
    }
}
