/*
 * Tracks a streak of hits and turns it into three intensity levels for the DJ animation, the music
 * layers and the floor tiles. CallHit raises the streak: below rollMode it keeps the weak look,
 * from rollMode the tiles turn green and yellow, and from feverMode the parallel objects get their
 * disco materials and the tiles swap colours on every on beat through Update. CallMiss resets the
 * streak and brings everything back to the weak look.
 */
using UnityEngine;

[RequireComponent(typeof(BeatObserver))]
public class FeverManager : MonoBehaviour
{
    public MusicSynchronizer musicSynchronizer;
    public GameObject[] tileTypeOne;
    public GameObject[] tileTypeTwo;
    public GameObject[] parallelObjects;
    public Material[] parallelMaterials;
    public Material[] prevParallelMaterials;

    public Material tileGreen;
    public Material tileYellow;
    public Material tileNormal;
    public Material tileNormal2;
    BeatObserver observer;

    public DJAnimation DJAnim; 

    int counter = 0;


    public int rollMode = 2;
    public int feverMode = 3;

    bool discoSwap = false;
    // Use this for initialization
    void Start ()
    {
        observer = GetComponent<BeatObserver>();
        // Starts with all entries null; RevertMiscMaterial skips nulls, so reverting before any
        // fever changes nothing.
        prevParallelMaterials = new Material[parallelObjects.Length];
    }
    void ChangeToOnARollTiles()
    {
        foreach (GameObject tile in tileTypeOne)
        {
            tile.GetComponent<Renderer>().material = tileGreen;
        }
        foreach (GameObject tile in tileTypeTwo)
        {
            tile.GetComponent<Renderer>().material = tileYellow;
        }
    }
    void ChangeToNormalTiles()
    {
        foreach (GameObject tile in tileTypeOne)
        {
           tile.GetComponent<Renderer>().material = tileNormal;
        }
        foreach (GameObject tile in tileTypeTwo)
        {
            tile.GetComponent<Renderer>().material = tileNormal2;
        }
    }
    void playDiscoTiles()
    {
        if ((observer.beatMask & BeatType.OnBeat) == BeatType.OnBeat)
        {
            if (discoSwap)
            {
                foreach (GameObject tile in tileTypeOne)
                {
                    tile.GetComponent<Renderer>().material = tileYellow;
                }
                foreach (GameObject tile in tileTypeTwo)
                {
                    tile.GetComponent<Renderer>().material = tileGreen;
                }
            } else
            {
                foreach (GameObject tile in tileTypeOne)
                {
                    tile.GetComponent<Renderer>().material = tileGreen;
                }
                foreach (GameObject tile in tileTypeTwo)
                {
                    tile.GetComponent<Renderer>().material = tileYellow;
                }
            }
            // Flipped once per on-beat frame, so the two tile groups trade green and yellow each
            // beat.
            discoSwap = !discoSwap;
        }
    }


    void DiscoMiscMaterial()
    {

        for (int i = 0; i < parallelObjects.Length; ++i)
        {
                // Reads parallelMaterials by the same index, so it needs at least as many entries
                // as parallelObjects.
                prevParallelMaterials[i] = parallelObjects[i].GetComponent<Renderer>().material;
                parallelObjects[i].GetComponent<Renderer>().material = parallelMaterials[i];
        }
    }

    void RevertMiscMaterial()
    {
        for (int i = 0; i < parallelObjects.Length; ++i)
        {
            if (prevParallelMaterials[i] != null)
            {
                parallelObjects[i].GetComponent<Renderer>().material = prevParallelMaterials[i];
            }
        }
    }
    bool isDiscoTiles = false;

    public void CallHit()
    {
        MiscSounds.instance.PlayPrismComplete();
        ++counter;

        // With the defaults, hits 1, 2 and 3 give weak, rolling and fever; every later hit stays
        // in fever without saving materials again.
        if (counter >= feverMode)
        {
            DJAnim.SetDJDiscoDance();
            // Only the hit that starts the fever saves the materials, so a miss brings back
            // those from before the fever.
            if (counter == feverMode)
            {
                DiscoMiscMaterial();
            }
            isDiscoTiles = true;
            // Strong turns music layers 1 and 2 fully up.
            musicSynchronizer.SetMusicLevel(MusicSynchronizer.MusicLevel.Strong);
        }
        else if (counter >= rollMode)
        {
            DJAnim.SetDJMediumDance();
            musicSynchronizer.SetMusicLevel(MusicSynchronizer.MusicLevel.Intermediate);
            RevertMiscMaterial();
            ChangeToOnARollTiles();
        }
        else
        {
            DJAnim.SetDJWeakDance();
            RevertMiscMaterial();
            musicSynchronizer.SetMusicLevel(MusicSynchronizer.MusicLevel.Weak);
            ChangeToNormalTiles();
        }
    }

    public void CallMiss()
    {
        // Clearing this stops Update's tile swapping; counter 0 means the next hit is back at the
        // weak level.
        isDiscoTiles = false;
        print("Miss!");
        ChangeToNormalTiles();
        DJAnim.SetDJWeakDance();
        RevertMiscMaterial();
        counter = 0;
        MiscSounds.instance.PlayFail();
        musicSynchronizer.SetMusicLevel(MusicSynchronizer.MusicLevel.Weak);
    }
    // Update is called once per frame
    void Update ()
    {
        if (isDiscoTiles)
        {
            playDiscoTiles();
        }
    }
}
