/*
 * Friend system codes: 1 adds a friend and 2 deletes one. The add responses and the delete
 * responses both start at 0 for success, so the two result groups overlap in value.
 */
using UnityEngine;



internal class DefFriendSystem  {
	public const int FRIEND_MOD_ADD = 1;
	public const int FRIEND_MOD_DEL = 2;

	public const int FRIEND_ADD_SUCCESS = 0;
	public const int FRIEND_ADD_RESPONSE_OVER_LIMIT = 1;
	public const int FRIEND_ADD_RESPONSE_SILENT = 2;
	public const int FRIEND_ADD_RESPONSE_SELF = 3;
	public const int FRIEND_ADD_RESPONSE_OTHER_LIMIT = 4;
	public const int FRIEND_ADD_RESPONSE_IS_FRIEND = 5;
	
	public const int FRIEND_DEL_SUCCESS = 0;
	public const int FRIEND_DEL_RESPONSE_FAIL = 1;
	public const int FRIEND_DEL_SLIENT = 2;
	public const int FRIEND_DEL_RESPONSE_SELF = 3;
}
