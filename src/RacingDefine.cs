/*
 * Holds the race countdown length, which defaults to 3.
 */
using UnityEngine;

public class RacingDefine : MonoBehaviour
{
    public int countDownTime = 3;
}
