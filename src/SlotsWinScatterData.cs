/*
 * Plain record of a scatter hit: its level and an array of locations.
 */
using UnityEngine;

public class SlotsWinScatterData {
    public int level;
    public int[] loc;
}
