using UnityEngine;

/// <summary>
/// Like NGUI's UIEventListener, with an int parameter the handler can read back.
/// </summary>
public class UjEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public int parameter;
	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}
}
