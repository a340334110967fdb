/*
 * Builds a wild-win coin counter outside the usual panel flow: the constructor calls V_Create
 * itself, which loads and instantiates the wild scale prefab under the message box anchor, places
 * it by the full flag and hides its scrolling value. showCoinScale reveals the counter and scrolls
 * it between two coin amounts, and destroyCoin removes the instance.
 */
using UnityEngine;

public class cs_ngui_message_wild_win : cs_ngui_base {
    private GameObject _wild_prefab;
    private cs_scroll_value _coin_value;
    private bool _isFull;

    /// <summary>
    /// Local position used when the win is not full.
    /// </summary>
    private Vector3 ScorePosition = new Vector3(-150, 0, 0);
    /// <summary>
    /// Local position used when the win is full.
    /// </summary>
    private Vector3 FullScorePosition = new Vector3(0, -50, 0);

    public cs_ngui_message_wild_win(bool isFull) : base(false, false)
    {
        _isFull = isFull;
        // _isFull is stored before this call because InitScorePosition, run inside V_Create, reads
        // it.
        V_Create();
    }

    protected override void V_Create() {
        string _path = "_prefab/ngui/message/panel_message_wild_scale";
        GameObject _prefab_scale = ResourcesBundleLoader.Load(_path, typeof(GameObject)) as GameObject;
        _wild_prefab = Object.Instantiate(_prefab_scale);
        _wild_prefab.transform.gameObject.SetActive(true);

        string _path2 = string.Format("MessageBox_Root/MessageBox_Camera/MessageBox_Anchor");
        GameObject _message_anchor = GameObject.Find(_path2);
        // Parenting comes first so the position, rotation and scale set afterwards are local to
        // the anchor.
        _wild_prefab.transform.parent = _message_anchor.transform;

		InitScorePosition ();

        _wild_prefab.transform.localEulerAngles = Vector3.zero;
        _wild_prefab.transform.localScale = Vector3.one;
        // The counter is found in the first child's subtree and stays hidden until showCoinScale
        // runs.
        _coin_value = _wild_prefab.transform.GetChild(0).GetComponentInChildren<cs_scroll_value>();
        _coin_value.transform.gameObject.SetActive(false);
    }

    public void showCoinScale(int _coin, int _targetCoin) {
        _coin_value.transform.gameObject.SetActive(true);
        // The counter starts at _coin and then scrolls to _targetCoin.
        _coin_value.InitDisplayValue(_coin);
        _coin_value.PlayScrollValue(_targetCoin, 1, true);
    }

    public void destroyCoin()
    {
        // Destroys the whole instantiated prefab, including the counter used by showCoinScale.
        Object.Destroy(_wild_prefab);
    }

	public void InitScorePosition(){
		// Not full places the prefab at (-150, 0, 0); full places it at (0, -50, 0).
		if (!_isFull) {
			_wild_prefab.transform.localPosition = ScorePosition;
		} else {
			_wild_prefab.transform.localPosition = FullScorePosition;
		}
	}

}
