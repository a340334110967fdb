/*
 * Collects the line objects under this layer by name in Awake so they can be indexed from 0.
 */
using UnityEngine;

public class cs_slot_line_layer : MonoBehaviour {
    public GameObject[] _line_buffer;
	// Use this for initialization
	void Awake ()
    {
        // Children must be named line_1 to line_N, N being the child count, since a missing name
        // makes Find return null.
        _line_buffer = new GameObject[base.transform.childCount];
        for (int i = 0; i < _line_buffer.Length; i++)
        {
            _line_buffer[i] = base.transform.Find("line_" + (i + 1)).gameObject;
        }
	}
}
