// Stand-in for the MyCard free-points SDK plugin (FreeMyCard_SDK_Plugin): there is no MyCard service here, so a mission report is accepted and dropped.
using UnityEngine;

public class FreeMyCard_SDK_Plugin : MonoBehaviour
{
	public void SubmitMissionComplete()
	{
	}
}
