// Stand-in for the WebGL native input field plugin (WebGLNativeInputField): an NGUI input (UIInput) whose text, cut to
// its length limit, shows in its label.
using UnityEngine;

public class WebGLNativeInputField : UIInput
{
}
