/// <summary>
/// Beat kinds, each a separate bit, with None as zero.
/// </summary>
public enum BeatType
{
    None = 0,
    OffBeat = 1,
    OnBeat = 2,
    UpBeat = 4,
    DownBeat = 8
}
