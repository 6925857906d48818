/*
 * Exposes the scene's sound effects through a static instance, set in Start; each play call stops
 * the source first so it restarts from the beginning.
 */
using UnityEngine;

public class MiscSounds : MonoBehaviour
{
    public AudioSource[] transition;
    public AudioSource fail;
    public AudioSource prismComplete;
    public static MiscSounds instance;

    // Use this for initialization
    void Start ()
    {
        instance = this;
    }

    public void PlayTransition()
    {
        // Picks any one of the transition sources.
        int rand = Random.Range(0, transition.Length);
        transition[rand].Stop();
        transition[rand].Play();
    }

    public void PlayFail()
    {
        fail.Stop();
        fail.Play();
    }

    public void PlayPrismComplete()
    {
        prismComplete.Stop();
        prismComplete.Play();
    }
}
