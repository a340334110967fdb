/*
 * Shows the bet-line count as up to two digits on left and right light panels. The constructor
 * instantiates the panel prefab under the given object, collects the num0 and num1 digit sprites
 * of each side, and hides panels for particular slot ids. SetLightNum splits the count into digits
 * and plays the matching number frame on both sides, centring a single digit.
 */
using UnityEngine;
using System.Collections.Generic;


public class cs_slot_light
{
    List<int> _numBuffer;
    GameObject[] _leftNum;
    GameObject[] _rightNum;
    GameObject mylight_layer;
    /// <summary>
    /// Digit sprites per side, so counts from 1 to 99 fit the arrays.
    /// </summary>
    int _maxDigits = 2;

    public cs_slot_light(GameObject main_object,int game_id)
    {
		
        string prefabPath = "_prefab/sm2/inGame/panel_slot_light";
        GameObject light_layer = (GameObject) ResourcesBundleLoader.Load(prefabPath);
        GameObject mylight_layer = GameObject.Instantiate(light_layer) as GameObject;

        this.mylight_layer = mylight_layer;
        mylight_layer.transform.parent = main_object.transform;
        // Assigning parent keeps the world transform, so the prefab's local scale and position are
        // copied back afterwards.
        mylight_layer.transform.localScale = light_layer.transform.localScale;
        mylight_layer.transform.localPosition = light_layer.transform.localPosition;
        _leftNum = new GameObject[_maxDigits];
        _rightNum = new GameObject[_maxDigits];
        for (int i = 0; i < _maxDigits; i++)
        {
            _leftNum[i] = mylight_layer.transform.Find("light_L/num" + i).gameObject;
            _rightNum[i] = mylight_layer.transform.Find("light_R/num" + i).gameObject;
        }
        _numBuffer = new List<int>();

        // Werewolf shows only the right panel, and 4FU shows neither.
        if (game_id == (int)cs_slotID.SLOT_WEREWOLF) {
            mylight_layer.transform.Find("light_L").gameObject.SetActive(false);
        } else if(game_id == (int)cs_slotID.SLOT_4FU){
            mylight_layer.transform.Find("light_L").gameObject.SetActive(false);
            mylight_layer.transform.Find("light_R").gameObject.SetActive(false);
        }
    }

    public void SetLightNum(int line_num)
    {
        _numBuffer.Clear();
        // The buffer is cleared first, so an invalid count leaves it empty and the shown digits
        // unchanged.
        if (line_num <= 0)
        {
            Debug.LogError("錯誤,壓線數不會出現0以下");
            return;
        }
        int tmpSurplus = line_num;
        int digits = 0;
        while (tmpSurplus > 0)
        {
            // Least significant digit first: 25 gives 25 - 2*10 = 5, then 2, so _numBuffer is [5,
            // 2], num0 shows units and num1 shows tens.
            _numBuffer.Add(tmpSurplus - (Mathf.FloorToInt(tmpSurplus * 0.1f) * 10));
            tmpSurplus = Mathf.FloorToInt(tmpSurplus * 0.1f);
            digits++;
        }
        
        for (int i = 0; digits > i; i++)
        {
            _leftNum[i].GetComponent<PackedSprite>().PlayAnim("number", _numBuffer[i]);
            _rightNum[i].GetComponent<PackedSprite>().PlayAnim("number", _numBuffer[i]);
        }
        // One digit hides num1 and moves num0 to x 0 to centre it; two digits show num1 and put
        // num0 back at x 12.
        if (_numBuffer.Count < _maxDigits)
        {
            _leftNum[1].GetComponent<PackedSprite>().Hide(true);
            _rightNum[1].GetComponent<PackedSprite>().Hide(true);
            _leftNum[0].transform.localPosition = new Vector3(0, 0, -5);
            _rightNum[0].transform.localPosition = new Vector3(0, 0, -5);
        }
        else
        {
            _leftNum[1].GetComponent<PackedSprite>().Hide(false);
            _rightNum[1].GetComponent<PackedSprite>().Hide(false);
            _leftNum[0].transform.localPosition = new Vector3(12, 0, -5);
            _rightNum[0].transform.localPosition = new Vector3(12, 0, -5);
        }
    }

    /// <summary>
    /// Hides both panels whatever the slot id.
    /// </summary>
    public void hidebox()
    {
        mylight_layer.transform.Find("light_L").gameObject.SetActive(false);
        mylight_layer.transform.Find("light_R").gameObject.SetActive(false);
    }
}
