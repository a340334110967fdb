using UnityEngine;

/// <summary>
/// nine square line layer.
/// </summary>
public class cs_nineSquare_line_layer : MonoBehaviour
{
    /// <summary>
    /// The line parent.
    /// </summary>
	public GameObject[] _allLine = new GameObject[8];  

	// The lines are found when the layer is made, so a spin on a plate built in the same frame can hide them.
	void Awake ()
	{
		for(int i = 0; i < 8; i++)
		{
			// Children must be named "line0" to "line7"; a missing child makes Find return null
			// and this line throws.
			_allLine[i] = transform.Find("line"+i).gameObject;
            _allLine[i].SetActive(false);
		}
	}

    /// <summary>
    /// Shows the line effect.
    /// </summary>
    /// <param name="lineID">Line identifier.</param>
    public void showLineEffect(int[] lineID)
    {
        if (lineID == null) return;

        // Each entry indexes _allLine directly, so values must lie in 0 to 7; duplicates are
        // harmless.
        for (int i = 0; i < lineID.Length; ++i)
            _allLine[lineID[i]].SetActive(true);
    }

    /// <summary>
    /// Hiddens the line.
    /// </summary>
    public void hiddenLine()
    { 
        for (int i = 0; i < 8; ++i )
        {
            PackedSprite ps = _allLine[i].GetComponent<PackedSprite>();
            // Kill stops any tweens on this sprite before it is hidden, so an animation still
            // running cannot act on the line while it is inactive.
            Holoville.HOTween.HOTween.Kill(ps);
            _allLine[i].SetActive(false);
        }
    }
}
