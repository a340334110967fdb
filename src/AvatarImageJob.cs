/// <summary>
/// 頭像樣式 (GMethod.showLocalProfileImage's face style).
/// </summary>
public enum AvatarImageJob
{
	TYPE_FRIEND = 1,	// 好友頭像 (圓形遮罩)
}
