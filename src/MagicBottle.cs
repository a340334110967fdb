/*
 * Represents a board item tied to a map cell and a layer. Its child "Light" sprite fades from
 * opaque to transparent and back in an endless yoyo loop; SetShine starts or pauses that loop.
 * Open hides the item and hands back its layer, and reInit shows it again with the shine off.
 */
using UnityEngine;
using Holoville.HOTween;

class MagicBottle {
	public bool alive;
	public int[] map;
	public int layer;
	public GameObject gameObject;

	private GameObject shine;
	private PackedSprite shinePS;
	private Sequence shineSeq;
	float shineTime = 0.4f;

	public MagicBottle(GameObject _object, int[] _map, int _layer) {
		alive = true;
		map = _map;
		layer = _layer;
		gameObject = _object;

		shine = _object.transform.Find("Light").gameObject;
		shinePS = shine.GetComponent<PackedSprite>();

		//Init Sequence
		shineSeq = new Sequence(new SequenceParms().AutoKill(false).Loops(-1, LoopType.Yoyo));
		shineSeq.Append( HOTween.To(shinePS, shineTime, new TweenParms().Prop("Color",new Color(1f, 1f, 1f, 0f)).Ease(EaseType.Linear)) );

		SetShine(false);
	}//Foreign called init

	public int[] GetMap() {
		return map;
	}//Foreign call Status

	public string GetName() {
		return gameObject.name;
	}//Foreign call Status

	public int Open() {
		alive = false;
		gameObject.SetActive(false);

		return layer;
	}//Foreign call Root

	public void SetShine(bool isShine) {
		// Shine changes only take effect while the object is active, so after Open the light is
		// left as it was until reInit reactivates the object first.
		if(gameObject.activeSelf)
		{
			shine.SetActive(isShine);
			if(isShine) {
				// Alpha is reset to full before Restart, so each fade begins from an opaque light.
				shinePS.Color = new Color(1f, 1f, 1f, 1f);
				shineSeq.Restart();
			} else {
				shineSeq.Pause();
			}
		}
	}//Foreign call Root

	public void reInit () {
		gameObject.SetActive(true);
		SetShine(false); //放回原始樣貌
	}
}
