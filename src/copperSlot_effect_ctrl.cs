/// <summary>
/// Five-card poker effects played as "bonus_{id}": deal/collect, button, hold, peek and change card;
/// the ids are AudioDefFivePoker's sound ids.
/// </summary>
public enum copperSlot_effect_ctrl
{
	CP1OP = AudioDefFivePoker.SOUND_DEALCARD,
	InGameBtnPush = AudioDefFivePoker.SOUND_GE_BTN,
	CP1OPHOLD = AudioDefFivePoker.SOUND_HOLDCARD,
	CP1OPOP = AudioDefFivePoker.SOUND_PEEKCARD,
	CP1OPNEW = AudioDefFivePoker.SOUND_FORTUNEORCHANGE,
}
