using UnityEngine;

/// <summary>
/// The aircraft carrier: sails straight ahead at Speed, moved as a kinematic Rigidbody whose
/// velocity the aircraft reads. DeckHeight is the height of a jet standing on the deck, in the
/// CarrierShip's space; Catapult is where SetLancioPronto puts the jet, facing the launch.
/// </summary>
public class Carrier : MonoBehaviour
{
    public float DeckHeight = 20f;
    public float Speed = 10f;
    public Transform Catapult;

    void Awake()
    {
        GetComponent<Rigidbody>().isKinematic = true;
    }

    void FixedUpdate()
    {
        Vector3 course = new Vector3(transform.forward.x, 0f, transform.forward.z).normalized;
        GetComponent<Rigidbody>().velocity = course * Speed;
        transform.position += course * Speed * Time.deltaTime;
    }
}
