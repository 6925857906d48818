/*
 * Pulses the object's scale and restarts its child particle burst on each frame the beat observer
 * flags an on beat. On those frames the scale snaps to scaleTo, then shrinks linearly every frame
 * until the next on beat.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(BeatObserver))]
public class DJTable : MonoBehaviour
{
    Animator animator;
    BeatObserver observer;

    Color[] colors = { Color.cyan, Color.blue, Color.gray, Color.green, Color.magenta, Color.red, Color.white, Color.yellow };
    int index = 0;

    Vector3 scaleDifference;

    public Vector3 scaleTo = new Vector3(1.5f,1.5f,1.5f);

    Vector3 scaleCurrent = new Vector3(1.0f, 1.0f, 1.0f);

	// Use this for initialization
	void Start ()
    {
        animator = GetComponent<Animator>();
        observer = GetComponent<BeatObserver>();

        // Fixed per-second shrink rate: with the defaults, (1.5,1.5,1.5) minus (1,1,1) gives 0.5
        // per axis, so a full pulse falls back to 1.0 after one second.
        scaleDifference = scaleTo - scaleCurrent;
	}
	
	// Update is called once per frame
	void Update ()
    {
        scaleCurrent -= Time.deltaTime * (scaleDifference);

        transform.localScale = scaleCurrent;

        if ((observer.beatMask & BeatType.OnBeat) == BeatType.OnBeat)
        {
            if (transform.childCount > 0)
            {
                //Reset the particles emission to fire good burst everytime there's an on beat
                transform.GetComponentInChildren<ParticleSystem>().Stop();
                transform.GetComponentInChildren<ParticleSystem>().time = 0;
                transform.GetComponentInChildren<ParticleSystem>().Simulate(0.0f, true, true);
                if (transform.GetComponentInChildren<ParticleSystem>().isPlaying == false)
                {
                    transform.GetComponentInChildren<ParticleSystem>().Play();
                }
            }

            // Assigned after localScale was written, so the snapped size shows from the next
            // frame, less that frame's shrink.
            scaleCurrent = scaleTo;
        }
	}

    void UpdateIndex()
    {
        ++index;
        if (index >= colors.Length)
        {
            index = 0;
        }
    }
} //class DJTable
