/// <summary>
/// Encodes which of three single reels, numbered 0 to 2, a VIP reel change covers: codes 0 to 2
/// name one reel and codes 3 to 6 name pairs or all three. Contain tests whether a reel is in a
/// code, and the other methods list the single reels and map each one to another index.
/// </summary>
public static class SlotsVIPReelChange {

	public const int Reel2 = 0;
	public const int Reel3 = 1;
	public const int Reel4 = 2;
	public const int Reel23 = 3;
	public const int Reel24 = 4;
	public const int Reel34 = 5;
	public const int Reel234 = 6;

	/// <summary>
	/// A code equal to the reel matches at once, so Contain(2, 2) is true. A combined code such as
	/// Reel24 (4) accepts only reels 0 and 2. A reel above 2 returns false.
	/// </summary>
	public static bool Contain(int reels, int reel) {
		if (reel > 2) {
			return false;
		}

		if (reels == reel) {
			return true;
		}

		switch (reels) {
		case Reel23:
			return reel == 0 || reel == 1;
			
		case Reel24:
			return reel == 0 || reel == 2;

		case Reel34:
			return reel == 1 || reel == 2;

		case Reel234:
			return reel == 0 || reel == 1 || reel == 2;

		default:
			return false;
		}
	}

    public static int[] GetSingleReelCollection() {
        return new int[] { 0, 1, 2 };
    }

    /// <summary>
    /// Maps reel 0, 1 and 2 to 2, 3 and 4; any other value gives 0.
    /// </summary>
    public static int GetSingleReelIndex(int reel) {
        if (reel == 2) {
            return 4;
        }
        else if (reel == 1) {
            return 3;
        }
        else if (reel == 0) {
            return 2;
        }
        else {
            return 0;
        }
    }
}
