/*
 * Declares the DefLottery class with no members.
 */
using UnityEngine;


internal class DefLottery
{
}
