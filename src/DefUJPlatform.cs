/*
 * Redirect codes 3, 5 and 6 for the UJ platform.
 */
using UnityEngine;




internal class DefUJPlatform
{
	public const int REDIRECT_PAYMENT = 3;
	public const int REDIRECT_CONTACT_US = 5;
	public const int REDIRECT_EXCHANGE = 6;
}
