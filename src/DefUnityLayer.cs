/*
 * Unity layer indices 29 to 31, the top end of Unity's 32 layers, which are numbered 0 to 31.
 */
using UnityEngine;

internal class DefUnityLayer  {

	public const int MessageBox = 29; //顯示在交易結果MessageBox則顯示交易結果第一個
	public const int UILayer = 30; //與UGui沒有關係的UI(背面是Camera,正面是Screen Overlay)
	public const int SpriteLayer = 31;

}
