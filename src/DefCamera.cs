/// <summary>
/// Layers of the objects the UI cameras draw.
/// </summary>
internal class DefCamera
{
	// The other players' panels of a slot table are NGUI objects on the UI layer.
	public const int OTHER_UI_PLAYER_LAYER = DefUnityLayer.UILayer;
}
