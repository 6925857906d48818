/// <summary>
/// Beat lengths numbered in order from None through WholeBeat.
/// </summary>
public enum BeatValue
{
    None = 0,
    QuarterBeat = 1,
    HalfBeat = 2,
    WholeBeat = 3
}
