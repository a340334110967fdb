/*
 * Declares the UITween end callback, which takes a GameObject and an ArrayList of arguments.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // Dictionary

[ExecuteInEditMode]
[AddComponentMenu("NGUI/FenmeRel/FenmeRel_UITweenAnimation")]

// UITweenの終了コールバック
public delegate void UITweenCallbackFun(GameObject obj, ArrayList args);
