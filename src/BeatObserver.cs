using UnityEngine;

/// <summary>
/// Beats handed in by BeatCounter during a frame show in beatMask for the whole next frame, so
/// every script of this object sees them whatever order the scripts run in. None between beats.
/// </summary>
public class BeatObserver : MonoBehaviour
{
    public BeatType beatMask = BeatType.None;

    BeatType arrivedMask = BeatType.None;

    public void BeatNotify(BeatType beatType)
    {
        arrivedMask |= beatType;
    }

    // LateUpdate runs after every script's Update
    void LateUpdate()
    {
        beatMask = arrivedMask;
        arrivedMask = BeatType.None;
    }
}
