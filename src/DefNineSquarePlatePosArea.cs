/// <summary>
/// Cells of the nine-square plate, row by row (the index of the plate's 9 symbols).
/// </summary>
public enum DefNineSquarePlatePosArea
{
	ROW_ONE_1 = 0,
	ROW_ONE_2 = 1,
	ROW_ONE_3 = 2,
	ROW_TWO_1 = 3,
	ROW_TWO_2 = 4,
	ROW_TWO_3 = 5,
	ROW_THREE_1 = 6,
	ROW_THREE_2 = 7,
	ROW_THREE_3 = 8,
}
