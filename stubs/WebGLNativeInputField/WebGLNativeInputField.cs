// Stand-in for the WebGL native input field plugin (WebGLNativeInputField): a component that keeps its text and length limit.
using UnityEngine;

public class WebGLNativeInputField : MonoBehaviour
{
	public int characterLimit;

	[SerializeField] string m_Text = "";

	// Text longer than the limit (when one is set) is cut to it.
	public string value
	{
		get { return m_Text; }
		set
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
			m_Text = v;
		}
	}
}
