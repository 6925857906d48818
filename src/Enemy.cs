/*
 * Moves an enemy toward endPoint in beat-timed steps, then dances and hands the object to
 * HighwayToHell. On-beat frames advance beatNum, which raises the hop animation one beat before
 * each step and sets a new target stepSize ahead; the position eases toward that target every
 * frame. Reaching endPoint or a dance call stops movement and starts a four-second timer.
 */
using UnityEngine;

[RequireComponent(typeof(BeatObserver))]
public class Enemy : MonoBehaviour
{
    Animator myAnim;

    int crouchAtBeatNum;
    int moveAtBeatNum = 4;

    BeatObserver observer;
    int health = 1;
    int beatNum = 0;

    public Vector3 endPoint;
    bool stopMovement = false;
    public float stepSize = 0.5f;
    Vector3 lerpTo;
    bool enemyDeathDance = false;
    float deathDanceTimer = 4.0f;

    void Awake()
    {
        myAnim = GetComponentInChildren<Animator>();
    }

    // Use this for initialization
    void Start()
    {
        // 3 with the default, so the hop is raised on the beat before each step.
        crouchAtBeatNum = moveAtBeatNum - 1;

        observer = GetComponent<BeatObserver>();

        transform.LookAt(endPoint);

        // The first target is set here, so the enemy glides one step before any beat.
        lerpTo = new Vector3(transform.position.x + (transform.forward.x * stepSize), 0.0f, transform.position.z + (transform.forward.z * stepSize));
    }


    public void ActivateDeathDance()
    {
        myAnim.GetComponentInChildren<Animator>().SetBool("toHop", false);
        myAnim.gameObject.GetComponentInChildren<Animator>().SetBool("toDance", true);
        stopMovement = true;
        enemyDeathDance = true;
    }

    public void ActivateWinDance()
    {
        myAnim.GetComponentInChildren<Animator>().SetBool("toHop", false);
        myAnim.gameObject.GetComponentInChildren<Animator>().SetBool("toDance", true);
        stopMovement = true;
        enemyDeathDance = true;
    }

    void OnDestroy()
    {
        --EnemyManager.NUM_ENEMIES;
    }

    // Update is called once per frame
    void Update()
    {

        if (stopMovement == true)
        {
            if ( enemyDeathDance == true )
            {
                deathDanceTimer -= Time.deltaTime;

                if (deathDanceTimer <= 0.0f )
                {
                    gameObject.AddComponent<HighwayToHell>();
                    enemyDeathDance = false;
                }
            }

            return;
        }

        if ((observer.beatMask & BeatType.OnBeat) == BeatType.OnBeat)
        {
            if(beatNum == crouchAtBeatNum)
            {
                myAnim.SetBool("toHop", true);
            }

            // From 0, on beats bring beatNum to 1, 2, 3 (hop raised), then at 4 it steps, resets
            // and is counted to 1, so steps come every fourth on beat.
            if (beatNum >= moveAtBeatNum)
            {
                myAnim.SetBool("toHop", false);
                beatNum = 0;

                lerpTo = new Vector3(transform.position.x + (transform.forward.x * stepSize), 0.0f, transform.position.z + (transform.forward.z * stepSize));
            }
            beatNum++;
        }

        // Covers 5% of the remaining gap each frame.
        transform.position = Vector3.Lerp(transform.position, lerpTo, 0.05f);
        if ( Vector3.Distance(transform.position, endPoint) < 0.2f )
        {
            ActivateWinDance();
        }
    }
} //class Enemy
