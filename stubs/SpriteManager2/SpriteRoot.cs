// Stand-in for SpriteManager 2 (SpriteRoot): a sprite's colour, size, anchor, winding and hidden state, kept as values (nothing is drawn).
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD
	{
		UPPER_CENTER,
		MIDDLE_LEFT,
		BOTTOM_LEFT,
		BOTTOM_CENTER
	}

	public enum WINDING_ORDER
	{
		CCW,
		CW
	}

	public Color color = Color.white;
	public float width;
	public float height;
	public Vector2 bleedCompensation;
	[SerializeField] ANCHOR_METHOD anchor;
	[SerializeField] WINDING_ORDER winding;
	[SerializeField] bool hidden;

	// The colour as a property (what HOTween tweens as "Color"); the field `color` holds it.
	public Color Color
	{
		get { return color; }
		set { SetColor(value); }
	}

	public ANCHOR_METHOD Anchor
	{
		get { return anchor; }
		set { anchor = value; }
	}

	// The size of the sprite's image; with no art shipped, the size the sprite was given.
	public Vector2 ImageSize { get { return new Vector2(width, height); } }

	public void SetColor(Color c) { color = c; }
	public void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() { return hidden; }
	public void SetWindingOrder(WINDING_ORDER order) { winding = order; }
	public void SetBleedCompensation(float x, float y) { bleedCompensation = new Vector2(x, y); }

	// Recomputes the mesh's UVs from the frame: there is no mesh here, so nothing to compute.
	public void InitUVs() { }
}
