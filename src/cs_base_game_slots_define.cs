using UnityEngine;

// Nineスクリュー演出終了コールバック定義
public delegate void nineSquarreSpinEndCallback(cs_slots_result_data spin_result);

// ラインスクリュー演出終了コールバック定義
public delegate void spinEndCallback(cs_slots_result_data spin_result);
