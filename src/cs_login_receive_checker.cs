/*
 * Tracks which of four login data messages have arrived, with each flag set by its own receiveDone
 * method. clearStateForLogin resets all four flags, while clearStateForRelogin resets only self
 * and achievement data and leaves the item and friend roster flags as they were.
 * isFinishReceiveAll is true only when all four are set.
 */
using UnityEngine;

public class cs_login_receive_checker
{
    public void clearStateForLogin()
    {
        _rcv_SELF = false;
        _rcv_ACHIEVEMENT_DATA = false;
        _rcv_UPDATE_ALL_ITEM = false;
        _rcv_FRIEND_ROSTER = false;
    }

    public void clearStateForRelogin()
    {
        _rcv_SELF = false;
        _rcv_ACHIEVEMENT_DATA = false;
    }

    public bool isFinishReceiveAll(out bool[] rcvState)
    {
        // The output array is a snapshot in the order self, achievement, items, friend roster, so
        // later receiveDone calls do not change it.
        bool[] checker = { _rcv_SELF, _rcv_ACHIEVEMENT_DATA, _rcv_UPDATE_ALL_ITEM, _rcv_FRIEND_ROSTER };
        rcvState = checker;

        for (int index = 0; index < checker.Length; ++index) if (!checker[index]) return false;

        return true;
    }

    public void receiveDoneSELF() { _rcv_SELF = true; }

    public void receiveDoneACHIEVEMENT_DATA() { _rcv_ACHIEVEMENT_DATA = true; }

    public void receiveDoneUPDATE_ALL_ITEM() { _rcv_UPDATE_ALL_ITEM = true; }

    public void receiveDoneFRIEND_ROSTER() { _rcv_FRIEND_ROSTER = true; }

    private bool _rcv_SELF, _rcv_ACHIEVEMENT_DATA, _rcv_UPDATE_ALL_ITEM, _rcv_FRIEND_ROSTER;
}
