// Stand-in for the kAnimatedTexture_Ext texture-animation component: keeps its frame rate (nothing is drawn).
using UnityEngine;

public class kAnimatedTexture_Ext : MonoBehaviour
{
	public float fps;
}
