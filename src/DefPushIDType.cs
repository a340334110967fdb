/*
 * Push ID result codes. 0 is Success and 1 is Running, 2 through 13 each name a step that failed,
 * and 14 is NotRunning.
 */
using UnityEngine;

internal class DefPushIDType {

	public const int Success = 0;
	public const int Running = 1;
	public const int DB_InsertFailed = 2;
	public const int DB_UpdateFailed = 3;
	public const int HTTP_Failed = 4;
	public const int UnknowFailed = 5;
	public const int NotSmartPhone = 6;
	public const int PSAndroidRegisterFailed = 7;
	public const int PSIsoRegisterFailed = 8;
	public const int PSAndroidUnregisterFailed = 9;
	public const int PSIsoUnregisterFailed = 10;
	public const int PSAddGroupFailed = 11;
	public const int PSRemoveGroupFailed = 12;
	public const int PQuerySubscriberFailed = 13;
	public const int NotRunning = 14;

}
