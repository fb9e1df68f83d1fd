using UnityEngine;

/// <summary>
/// The tanker: while enabled it flies straight and level at Speed. When the player's probe meets
/// its "RefuelTrigger" (Refuel.cs) StartRefueling links the jet to it and tells the refuel step.
/// </summary>
public class E767 : MonoBehaviour
{
    public float Speed = 150f;

    void FixedUpdate()
    {
        transform.position += transform.forward * Speed * Time.deltaTime;
    }

    public void StartRefueling()
    {
        Level.ActiveLevel.ActiveAircraft.StartRefueling(transform.position, transform.eulerAngles, Speed, true);
        LevelStep_Refuel step = Level.ActiveLevel.CurrentStep as LevelStep_Refuel;
        if (step != null)
        {
            step.StartRefueling();
        }
    }
}
