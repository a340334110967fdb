/// <summary>
/// Pairs a multiplier with a reels value, as plain public fields.
/// </summary>
public class SlotsVIPReelChangeInfo {
    public int multiplier;
    public int reels;
}
