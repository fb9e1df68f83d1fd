/*
 * Counts down a rescue timer only while a layer-8 collider is inside the trigger, and sets Rescued
 * once the time runs out.
 */
using UnityEngine;

public class RescueSite : MonoBehaviour
{
    public float RescueTime;
    [HideInInspector] public bool Rescued;

    private float timeLeft;

    // Use this for initialization
    void Start()
    {
        timeLeft = RescueTime;
        // Disabling stops Update; Unity still sends trigger callbacks to a disabled script, so an
        // entry can start the countdown.
        enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 8 && timeLeft > 0)
        {
            this.enabled = true;
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            this.enabled = false;
        }
    }

    void Update()
    {
        // The remaining time is kept across exits, so separate visits add up.
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            Rescued = true;
            this.enabled = false;
        }
    }
}
