using UnityEngine;

/// <summary>
/// A part of a target that can be destroyed (a building, a tank, a jet). DestroyTarget(delay):
/// after the delay its model is hidden, the explosion played, and its DestroyableTarget told.
/// VerticalOffset lifts it above the terrain.
/// </summary>
public class DestroyableElement : MonoBehaviour
{
    public float VerticalOffset;
    public GameObject Explosion;

    private bool destroyed;

    public void DestroyTarget(float delay)
    {
        if (destroyed)
        {
            return;
        }
        destroyed = true;
        Invoke("explode", delay);
    }

    void explode()
    {
        MeshHelper.HideMesh(transform);
        if (Explosion != null)
        {
            Explosion.SetActive(true);
            foreach (ParticleEmitter emitter in Explosion.GetComponentsInChildren<ParticleEmitter>())
            {
                emitter.emit = true;
            }
            if (Explosion.GetComponent<AudioSource>() != null)
            {
                Explosion.GetComponent<AudioSource>().Play();
            }
        }
        DestroyableTarget target = GetComponentInParent<DestroyableTarget>();
        if (target != null)
        {
            target.ElementDestroyed(this);
        }
    }
}
