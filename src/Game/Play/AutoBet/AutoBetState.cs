/***
* DESCRIPTION
*  自動ベットの状態をど差す型
*/
using UnityEngine;

namespace Game.Play.AutoBet {

/// <summary>
/// 自動ベットの状態
/// </summary>
public enum AutoBetState{
	/// <summary>
	/// 自動ベットなし
	/// </summary>
	None,

	/// <summary>
	/// オンライン自動ベット状態
	/// </summary>
	OnlineAutoBet,

	/// <summary>
	/// オフライン自動ベット状態
	/// </summary>
	OfflineAutoBet,
}

}
