/*
 * Anim_Destroy removes the parent GameObject, and with it this object.
 */
using UnityEngine;

public class _animation_jump_score : MonoBehaviour
{
	void Anim_Destroy()
	{
		Object.Destroy (this.gameObject.transform.parent.gameObject);
	}
}
