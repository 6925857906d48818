using UnityEngine;

/// <summary>
/// Sits on the music object. Counts beats on the audio clock from the time MusicSynchronizer
/// starts the music, and hands each one to every BeatObserver in the scene.
/// </summary>
public class BeatCounter : MonoBehaviour
{
    public BeatValue beatValue = BeatValue.QuarterBeat;
    public BeatType beatType = BeatType.OnBeat;

    MusicSynchronizer musicSynchronizer;
    // On the audio clock. InputController reads it to take clicks just before the beat.
    public double nextBeatTime;
    bool isCounting = false;

    void Awake()
    {
        musicSynchronizer = GetComponent<MusicSynchronizer>();

        // Subscribed in Awake, so it is listening before MusicSynchronizer.Start runs.
        MusicSynchronizer.OnAudioStart += StartCounting;
    }

    void OnDestroy()
    {
        MusicSynchronizer.OnAudioStart -= StartCounting;
    }

    void StartCounting(double syncTime)
    {
        nextBeatTime = syncTime;
        isCounting = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isCounting && AudioSettings.dspTime >= nextBeatTime)
        {
            // Found anew on every beat, so enemies spawned after the music started hear it too.
            foreach (BeatObserver observer in FindObjectsOfType<BeatObserver>())
            {
                observer.BeatNotify(beatType);
            }

            // A quarter beat at 120 bpm comes every 0.5 s.
            nextBeatTime += 60.0 / (musicSynchronizer.bpm * BeatDecimalValues.values[(int)beatValue]);
        }
    }
}
