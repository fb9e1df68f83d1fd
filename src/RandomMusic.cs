/*
 * Plays one randomly chosen clip, loaded from Resources by path, when the object starts.
 */
using UnityEngine;

public class RandomMusic : MonoBehaviour
{
    public string[] ClipResources;
    private int index;
    private AudioSource audioSource;

    public void PlayClip(int _index)
    {
        index = _index;
        audioSource.clip = (AudioClip)Resources.Load(ClipResources[index]);
        audioSource.Play();
    }

    void Start()
    {
        Play();
    }

    public void Play()
    {
        // PlayClip uses this cached AudioSource, so Play must run before any direct PlayClip call;
        // an empty clip list plays nothing.
        audioSource = transform.GetComponent<AudioSource>();
        if (ClipResources.Length > 0)
        {
            PlayClip(Random.Range(0, ClipResources.Length));
        }
    }
}
