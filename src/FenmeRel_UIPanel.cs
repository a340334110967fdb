using UnityEngine;

namespace FenralioDll
{
	/// <summary>
	/// Sits on the root of an NGUI window: the window (cs_ngui_base) binds itself here and gets the
	/// NGUI events of the objects under the panel as aNguiEvent.
	/// </summary>
	public class FenmeRel_UIPanel : MonoBehaviour
	{
		private cs_ngui_base _wnd;

		public void BindBridgeWnd(cs_ngui_base wnd)
		{
			_wnd = wnd;
			attachForwarders();
		}

		/// <summary>
		/// The window binds its widgets after BindBridgeWnd, so the objects are looked over again
		/// before the first frame.
		/// </summary>
		void Start()
		{
			attachForwarders();
		}

		/// <summary>
		/// Parts put under the panel later (a page prefab instantiated into it, a placeholder's part
		/// first bound then) get theirs by the next frame, as the real prefabs carry them.
		/// </summary>
		void LateUpdate()
		{
			attachForwarders();
		}

		public void SendEvent(aNguiEvent e)
		{
			if (_wnd != null && !_wnd.beDestroyed)
				_wnd.onNguiWndEvent(e);
		}

		private void attachForwarders()
		{
			foreach (Transform t in GetComponentsInChildren<Transform>(true))
			{
				if (t == transform)
					continue;
				if (t.GetComponents<FenmeRel_ForwardEvents>().Length == 0)
					t.gameObject.AddComponent<FenmeRel_ForwardEvents>();
			}
		}
	}
}
