/// <summary>
/// Game-room ids (GR_ID_, the table's game id, the same numbers as DefGameID), nine-square machine
/// ids (SLOTS_NINESQUARE_, the slot ids of DefNineSquareSlotID), the slot machines that the slot menu lays
/// out on its own (SLOT_TYPE) and the slot sub-actions sent with cs_net_sender_slots.sendAction.
/// </summary>
internal class DefGame
{
	// The four video-slot rooms are all run by cs_game_control.
	public const int GR_ID_MECHANICAL = DefGameID.SLOT;
	public const int GR_ID_REAL_SPIN = DefGameID.MATCH3;
	public const int GR_ID_TREASURE_BOWL = DefGameID.PAYLINEMAG;
	public const int GR_ID_GOLD_VACCA = DefGameID.MATCH4;
	public const int GR_ID_SUPER_MARIO = DefGameID.SMALLMARIO;
	public const int GR_ID_FRUIT_KING = DefGameID.NINESQUARE;
	public const int GR_ID_KOI_GATE = DefGameID.SHERLOCK;
	public const int GR_ID_BACCARAT = DefGameID.BLACKJACK;
	public const int GR_ID_FIVE_POKER = DefGameID.FIVEPOKER;
	public const int GR_ID_PACHINKO_SLOTS = DefGameID.PACHISLOT;
	public const int GR_ID_CLASSIC_SLOTS = DefGameID.CLASSIC;
	public const int GR_ID_GRAND_PRIX = DefGameID.HORSERACING;
	public const int GR_ID_R = DefGameID.ROULETTE;
	// No game id of DefGameID is a second roulette; 6 is the first id DefGameID leaves unused.
	public const int GR_ID_REAL_R = 6;

	public const int SLOTS_NINESQUARE = DefNineSquareSlotID.NS_FRUIT;
	public const int SLOTS_NINESQUARE_MAHJONG = DefNineSquareSlotID.NS_MAHJONG;
	public const int SLOTS_NINESQUARE_SIYOUJI = DefNineSquareSlotID.NS_XIYOUJI;
	public const int SLOTS_NINESQUARE_PILI = DefNineSquareSlotID.NS_PILI;
	public const int SLOTS_NINESQUARE_LUCKY_DINER = DefNineSquareSlotID.NS_LUCKYDINER;
	public const int SLOTS_NINESQUARE_SHERLOCK = DefNineSquareSlotID.NS_SHERLOCK;
	public const int SLOTS_NINESQUARE_LOYKRATHONG = DefNineSquareSlotID.NS_LOYKRATHONG;

	/// <summary>
	/// CATAPULT and LOBSTER are compared with the table's game id (the match-3 room shows the
	/// combo board, the payline room locks the lines); the others with the slot id. No table gives
	/// those slot ids; they take the ids after the highest slot id src names (97).
	/// </summary>
	public enum SLOT_TYPE
	{
		CATAPULT = DefGameID.MATCH3,
		LOBSTER = DefGameID.PAYLINEMAG,
		MERMAID = 98,
		ROMA,
		DA,
		DDB,
	}

	public enum SLOT_Sub_Action
	{
		SLOT_ACT_GAMBLE = DefSlot.SLOTS_ACT_TYPE_ENTER_GAMBLE,
	}
}
