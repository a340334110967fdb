/*
 * Enums for web view orientation and for the edge a transition uses.
 */
using UnityEngine;

public enum UniWebViewOrientation {
    Portrait,
    LandScape
}

public enum UniWebViewTransitionEdge {
    None,
    Top,
    Left,
    Bottom,
    Right
}
