/*
 * Plain record of a bonus hit: its level and an array of locations.
 */
using UnityEngine;

public class SlotsWinBonusData {
    public int level;
    public int[] loc;
}
