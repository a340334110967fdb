/*
 * Steps a chest sprite through its opening frames by rewriting the last character of the sprite
 * name, shows shine and light on the final frame, and on completion sends the chest reward
 * selection action to the server.
 */
using UnityEngine;

public class cs_luckybox_animation_ctrl:MonoBehaviour {
	
	public UISprite _spBox;
	public GameObject _boxShine;
	public GameObject _light;
	string _firstName;

	// Use this for initialization
	void Start () {
		// Missing references are only logged; execution continues.
		if (_spBox == null) {
			Debug.LogError ("_spBox == null");
		}
		if (_boxShine == null) {
			Debug.LogError ("_boxShine == null");
		}
		if (_light == null) {
			Debug.LogError ("_light == null");
		}

		_firstName = "chest01_0004";
		_boxShine.SetActive (false);
		_light.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setImgOpenStep1() {
		_spBox.spriteName = _firstName;
		_boxShine.SetActive (false);
		_light.SetActive (false);
	}

	public void changeImgOpenStep2() {
		// Replaces only the last character, so called in order the name goes chest01_0004 → 0005 →
		// 0006 → 0007 → 0008.
		string s = _spBox.spriteName.Substring (0, _spBox.spriteName.Length - 1);
		_spBox.spriteName = s + "5";
	}

	public void changeImgOpenStep3() {
		string s = _spBox.spriteName.Substring (0, _spBox.spriteName.Length - 1);
		_spBox.spriteName = s + "6";
	}

	public void changeImgOpenStep4() {
		string s = _spBox.spriteName.Substring (0, _spBox.spriteName.Length - 1);
		_spBox.spriteName = s + "7";
	}

	public void changeImgOpenStep5() {
		string s = _spBox.spriteName.Substring (0, _spBox.spriteName.Length - 1);
		_spBox.spriteName = s + "8";

		_boxShine.SetActive (true);
		_light.SetActive (true);
	}

	public void onLuckyBoxAnimationComplete() {
		cs_net_sender.getInstance.sendClientAction (NetAction.C_SELECT_MONEY_CHEST_REWARD, 0, 0);
	}
}
