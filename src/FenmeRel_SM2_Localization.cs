using UnityEngine;

/// <summary>
/// Marks a SpriteManager 2 text sprite whose text is localized by key.
/// </summary>
public class FenmeRel_SM2_Localization : MonoBehaviour
{
	public string key;
}
