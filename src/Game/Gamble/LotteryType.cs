/*
 * Lists lottery types; None is 0, so default(LotteryType) is None.
 */
namespace Game.Gamble {
public enum LotteryType {
	None,	
	Bingo_None,
	Bingo_JP,
	Bingo_five,
	Bingo_Three,
}

}
