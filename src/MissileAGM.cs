/*
 * Launch stores the target, start speed and range and sets launched, which FixedUpdate waits for.
 * Each physics step then steers towards aimPoint or falls under gravity, and tests for a hit in
 * order: the aim point within this step, a raycast along the flight path, then sea level. If
 * nothing is hit, the missile moves and spends range. explode clears launched and destroys the
 * missile, so it acts at most once.
 */
using UnityEngine;

/// <summary>
/// An air-to-ground missile. Launch(target, speed) sends it off: with a target it accelerates and
/// turns towards it (towards the nearest standing part of the target's DestroyableTarget), without
/// one it flies straight on and drops. It explodes on reaching the target, the ground or the sea,
/// destroying every DestroyableElement within BlastRadius, or vanishes once it has flown the
/// active weapon's range.
/// </summary>
public class MissileAGM : MonoBehaviour
{
    public float Acceleration = 60f;
    public float MaxSpeed = 600f;
    public float TurnRate = 40f;
    public float BlastRadius = 40f;
    public GameObject Explosion;

    private GameObject target;
    private float speed;
    private float rangeLeft;
    private bool launched;

    public void Launch(GameObject Target, float Speed)
    {
        target = Target;
        // A negative speed becomes 0. Without a target, gravity still builds speed from there.
        speed = Mathf.Max(0f, Speed);
        // The range is read once, at launch, so a later change of the active weapon doesn't affect
        // a missile already in flight.
        rangeLeft = Level.ActiveLevel.ActiveAircraftWeapon.Range;
        launched = true;
    }

    void FixedUpdate()
    {
        if (!launched)
        {
            return;
        }
        Vector3 aim = Vector3.zero;
        if (target != null)
        {
            aim = aimPoint();
            Quaternion towards = Quaternion.LookRotation(aim - transform.position);
            float angle = Quaternion.Angle(transform.rotation, towards);
            // This turns at most TurnRate degrees per second. For example, with TurnRate 40, a
            // deltaTime of 0.02 and an angle of 8, the fraction is 0.8 / 8 = 0.1. An angle of 0
            // gives 1.
            transform.rotation = Quaternion.Slerp(transform.rotation, towards, (angle > 0f) ? Mathf.Min(1f, TurnRate * Time.deltaTime / angle) : 1f);
            speed = Mathf.Min(speed + Acceleration * Time.deltaTime, MaxSpeed);
        }
        else
        {
            // Each step adds 9.81 × deltaTime downward, and speed takes the new magnitude.
            Vector3 velocity = transform.forward * speed + Vector3.down * 9.81f * Time.deltaTime;
            speed = velocity.magnitude;
            transform.rotation = Quaternion.LookRotation(velocity);
        }
        float step = speed * Time.deltaTime;
        Vector3 next = transform.position + transform.forward * step;
        RaycastHit hit;
        // This is checked before the raycast, so a missile that reaches the aim point within this
        // step explodes there rather than flying past it.
        if (target != null && (aim - transform.position).magnitude <= step)
        {
            explode(aim);
        }
        else if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit, step, 32768))
        {
            explode(hit.point);
        }
        else if (next.y <= 0f)
        {
            explode(new Vector3(next.x, 0f, next.z));
        }
        else
        {
            transform.position = next;
            rangeLeft -= step;
            if (rangeLeft <= 0f)
            {
                Destroy(gameObject);
            }
        }
    }

    private Vector3 aimPoint()
    {
        Vector3 aim = target.transform.position;
        DestroyableTarget destroyable = target.GetComponentInParent<DestroyableTarget>();
        if (destroyable != null)
        {
            // If DestroyableElements is empty, the aim stays at the target's own position.
            float nearest = float.MaxValue;
            foreach (DestroyableElement element in destroyable.DestroyableElements)
            {
                float distance = (element.transform.position - transform.position).magnitude;
                if (distance < nearest)
                {
                    nearest = distance;
                    aim = element.transform.position;
                }
            }
        }
        return aim;
    }

    private void explode(Vector3 point)
    {
        launched = false;
        transform.position = point;
        // This scans every DestroyableElement in the scene, not just the target's. The distance
        // must be strictly below BlastRadius.
        foreach (DestroyableElement element in Object.FindObjectsOfType<DestroyableElement>())
        {
            if ((element.transform.position - point).magnitude < BlastRadius)
            {
                element.DestroyTarget(0f);
            }
        }
        if (Explosion != null)
        {
            // The explosion is detached so it outlives the missile, then removed after 5 seconds.
            Explosion.transform.parent = null;
            Explosion.SetActive(true);
            Destroy(Explosion, 5f);
        }
        Destroy(gameObject);
    }
}
