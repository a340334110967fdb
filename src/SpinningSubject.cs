/// <summary>
/// GameStateSubject notify kinds the Match3 slot sends while its board drops.
/// </summary>
internal class SpinningSubject
{
	// A new drop arrived for the local seat (seat): the combo counter goes up.
	public const int RECEIVE_DATA = GameStateSubject.NotifyKind_Match3SetComboUI_Add;
	// The board stopped (seat, win).
	public const int END = GameStateSubject.NotifyKind_SpinFinish;
}
