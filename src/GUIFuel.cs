using UnityEngine;

/// <summary>
/// The fuel gauge: its GUIText shows the fuel left as a percentage of the aircraft's initial fuel.
/// It refreshes every UpdateInterval seconds, and at once through UpdateImmediate (after
/// refuelling).
/// </summary>
public class GUIFuel : MonoBehaviour
{
    public float UpdateInterval = 1f;

    private float timeLeft;

    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0f)
        {
            UpdateImmediate();
        }
    }

    public void UpdateImmediate()
    {
        timeLeft = UpdateInterval;
        AircraftBase aircraft = Level.ActiveLevel.ActiveAircraft;
        GetComponent<GUIText>().text = string.Format("{0:0}%", Mathf.Max(0f, aircraft.FuelLeft) * 100f / aircraft.InitialFuel);
    }
}
