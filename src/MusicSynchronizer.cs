/*
 * Starts three looped music layers at the same scheduled DSP time and mixes them by volume to set
 * intensity. OnAudioStart subscribers get that start time so they can align beats with the audio.
 * SetMusicLevel changes only volumes, so the layers keep playing in step.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicSynchronizer : MonoBehaviour
{
    public delegate void AudioStartAction(double syncTime);
    public static event AudioStartAction OnAudioStart;

    public static MusicSynchronizer instance;

    public AudioSource[] audioSources;

    public enum MusicLevel { Weak, Intermediate, Strong }

    public float bpm = 120;
    public float startDelay = 1.0f;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        double t = AudioSettings.dspTime;
        // Uses audioSources 0 to 2, so the array needs at least three entries.
        for (int i = 0; i < 3; ++i)
        {
            audioSources[i].loop = true;
            audioSources[i].PlayScheduled(t + startDelay);
        }

        if (OnAudioStart != null)
        {
            OnAudioStart(t + startDelay);
        }

        SetMusicLevel(MusicLevel.Weak);
    }

    public void SetMusicLevel(MusicLevel musicLevel)
    {
        switch (musicLevel)
        {
            case MusicLevel.Weak:
                {
                    audioSources[0].volume = 1.0f;
                    audioSources[1].volume = 0.0f;
                    audioSources[2].volume = 0.0f;
                    break;
                }
            // Layer 0 is left as it was; since only Weak writes it, it stays at full volume in
            // both higher levels.
            case MusicLevel.Intermediate:
                {
                    audioSources[1].volume = 1.0f;
                    audioSources[2].volume = 0.0f;
                    break;
                }
            case MusicLevel.Strong:
                {
                    audioSources[1].volume = 1.0f;
                    audioSources[2].volume = 1.0f;
                    break;
                }
        }
    }
}
