using UnityEngine;

/// <summary>
/// A soldier waiting at a rescue site. Once the site's RescueSite reports Rescued, the soldier
/// walks to the player's aircraft and boards it, leaving the site (LevelStep_Rescue counts the
/// soldiers left).
/// </summary>
public class Soldier : MonoBehaviour
{
    public float Speed = 3f;

    private RescueSite site;

    void Start()
    {
        site = transform.parent.GetComponentInChildren<RescueSite>();
    }

    void Update()
    {
        if (site == null || !site.Rescued)
        {
            return;
        }
        Vector3 way = Level.ActiveLevel.ActiveAircraft.transform.position - transform.position;
        way.y = 0f;
        if (way.magnitude < 5f)
        {
            Destroy(gameObject);
        }
        else
        {
            transform.position += way.normalized * Speed * Time.deltaTime;
        }
    }
}
