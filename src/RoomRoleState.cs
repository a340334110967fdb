/// <summary>
/// Player states of the horse race room (cs_player_self_data.playerState): 3 while the race runs.
/// </summary>
public class RoomRoleState
{
	public const int _IN_GAME = 3;
}
