using UnityEngine;

[RequireComponent(typeof(BeatObserver))]
public class InputController : MonoBehaviour
{

    BeatObserver observer;
    SelectedGameObject selectedGameObject;

    public Camera camera;
    public LineManager lm;
    public RaveTriangles raveTri;
    public FeverManager fever;

    float[] storedindex = new float[3];
    int curindex = 0;

    Vector3[] storedcoor = new Vector3[3];

    public float beforeBeatTimer = 0.125f;
    public float resetTimer = 0.125f;
    public float afterBeatTimer = 0.125f;
    bool isBeat = false;

    //MISS COUNTER
    public float missTime = 0;
    bool isHit = false;

    // Use this for initialization
    void Start()
    {
        observer = GetComponent<BeatObserver>();

        selectedGameObject = GetComponent<SelectedGameObject>();

        // Both windows start full, so a click in the first frames still counts.
        beforeBeatTimer = resetTimer;
        afterBeatTimer = resetTimer;

    }

    void Update()
    {
        // The timers count down every frame and go below zero.
        afterBeatTimer -= Time.deltaTime;
        beforeBeatTimer -= Time.deltaTime;
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // Only objects tagged STEREO count; any other hit is ignored.
                if (hit.collider.gameObject.tag == "STEREO")
                {
                    // A click counts on an on-beat frame, while afterBeatTimer has time left or when
                    // the next on beat is less than resetTimer away. afterBeatTimer is refilled on
                    // on-beat frames without a click, 0.125 s by default.
                    if ((observer.beatMask & BeatType.OnBeat) == BeatType.OnBeat || afterBeatTimer > 0 || MusicSynchronizer.instance.GetComponent<BeatCounter>().nextBeatTime - AudioSettings.dspTime < resetTimer)
                    { //IF its on beat or one beat window before or after.
                        
                        //If the user click on a game object before, look if a triangle is to be formed when we click on something new
                        if (raveTri.isGameObjectSelectedBefore(hit.collider.gameObject))
                        {

                            // STRIKE is placed here
                            if (raveTri.isTriangleComplete(hit.collider.gameObject))
                            {
                                // Record the triangle, then clear the trail and raise the combo.
                                raveTri.addTriangles(); 
                                selectedGameObject.ResetTrailEffect();

                                fever.CallHit();
                            }
                        }
                        else //We have not clicked on a particular game object before, add it into the selectedGameObject list.
                        {

                            //Check if the storage is still not full yet.
                            if (!raveTri.isStorageFull())
                            {
                                raveTri.addSelectedGameObject(hit.collider.gameObject);
                                MiscSounds.instance.PlayTransition();
                                selectedGameObject.SetSelectedGameObject(hit.collider.gameObject);
                                
                                // The clicked speaker must have a ParticleSystem child. Play only
                                // starts it if idle, so repeat clicks don't restart it.
                                if(hit.collider.gameObject.transform.GetComponentInChildren<ParticleSystem>().isPlaying == false)
                                {
                                    hit.collider.gameObject.transform.GetComponentInChildren<ParticleSystem>().Play();
                                }
                            }
                            else //Storage is full, previous operation is invalid OR current object is not the last one.
                            {
                                // A new speaker while storage is full is a miss: the selection and
                                // trail clear and the combo resets.
                                raveTri.flushStorage(); //clear.

                                selectedGameObject.ResetTrailEffect();

                                fever.CallMiss();
                                
                            }
                        }

                    }
                    else
                    {//OFF BEAT
                        // An off-beat click refills beforeBeatTimer. Once the after-beat window
                        // has run out it is a miss.
                        beforeBeatTimer = resetTimer;
                        if (afterBeatTimer < 0)
                        {
                            raveTri.flushStorage(); //clear.
                            selectedGameObject.ResetTrailEffect();
                            fever.CallMiss();
                        }
                    }
                }
            }


        }
        else
        {
            //This if statement accounts for you to press the mouse button too far before the beat
            if ((observer.beatMask & BeatType.OnBeat) == BeatType.OnBeat)
            {
                // Refilled only on frames without a click, so the window runs from the last on
                // beat.
                afterBeatTimer = resetTimer;
            }
        }

        if (Input.GetMouseButtonDown(1))
        {
            Debug.Log("Pressed right click.");
        }

        if (Input.GetMouseButtonDown(2))
        {
            Debug.Log("Pressed middle click.");
        }
    }
}
