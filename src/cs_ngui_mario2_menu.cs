/*
 * Specializes the shared slot menu for a second layout. After base creation it tags each stake
 * unit with the Mario2 type, picks the auto button's label sprite by language and sets the draw
 * order. setAutoSpinCount splits an auto spin count into decimal digits, shows one digit sprite
 * per digit and places them using one of two position and scale tables, chosen by
 * GameConfig.AUTO_STYLE_ALL_CHANGE. changeMode moves and resizes named children, the auto button's
 * collider and background, and the _LPC movement range between a full and a normal layout.
 */
using System.Collections;
using UnityEngine;
public sealed class cs_ngui_mario2_menu : cs_ngui_mario_menu
{
    /// <summary>
    /// Passes false and true to the base constructor and clears _pixelPerfect for this menu.
    /// </summary>
    public cs_ngui_mario2_menu()
        : base(false, true)
    {
        this._pixelPerfect = false;
    }

    protected override void V_Create()
    {
        base.V_Create();
        for (int i = 0; i < this._stake_unit.Length; i++)
        {
            this._stake_unit[i].Mario_type = cs_ngui_mario_menu.MarioType.Mario2;
        }
        // The label sprite gets the "_us" suffix for every language other than Chinese and
        // Simplified. MakePixelPerfect then resizes the widget to the chosen sprite's native size.
        UISprite component = this._btn_auto.transform.Find("Label").GetComponent<UISprite>();
        string str = "mario_btn_AUTO";
        if (Localization.language != "Chinese" && Localization.language != "Simplified")
        {
            str += "_us";
        }
        component.spriteName = str;
        component.MakePixelPerfect();
        this.setOrder(DefNguiOrder.MARIO2_MENU);
    }

    public override void setAutoSpinCount(bool start, int num)
    {
        // Counts outside 0 to 9999 (0x270f) are ignored and leave the display unchanged. This
        // keeps the digit count at four or fewer, which matches the four digit slots the layouts
        // below position.
        if ((num > 0x270f) || (num < 0))
        {
            return;
        }
        ArrayList list = new ArrayList();
        int num2 = num;
        int num3 = 0;
        // Peels off digits least significant first, so list[0] is the ones digit. The do-while
        // runs at least once, so 0 still yields one digit. Example: 305 gives [5, 0, 3] and num3 =
        // 3.
        do
        {
            list.Add(num2 % 10);
            num2 /= 10;
            num3++;
        }
        while (num2 != 0);
        // Hides every digit object first, so digits left over from a longer previous count don't
        // stay visible.
        for (int j = 0; j < this._auto_number.Length; j++)
        {
            this._auto_number[j].SetActive(false);
        }
        for (int k = 0; k < num3; k++)
        {
            // Digit sprites are offset by one: digit 0 uses "mario_btn_1" and digit 9 uses
            // "mario_btn_10". For 305 the sprites are mario_btn_6, mario_btn_1 and mario_btn_4.
            // _auto_number needs at least num3 entries.
            this._auto_number[k].GetComponent<UISprite>().spriteName = "mario_btn_" + (((int)list[k]) + 1);
            this._auto_number[k].SetActive(true);
        }
        UISprite component = this._btn_auto.transform.Find("Label").GetComponent<UISprite>();
        string str = "mario_btn_AUTO";
        // The label shows STOP while start is true and AUTO otherwise, with the same language
        // suffix rule as in V_Create.
        if (start)
        {
            str = "mario_btn_STOP";
        }
        if (Localization.language != "Chinese" && Localization.language != "Simplified")
        {
            str += "_us";
        }
        component.spriteName = str;
        component.MakePixelPerfect();
        // In this table, scales return to one for up to three digits. Four digits are squeezed to
        // 0.88 width and the label is narrowed to 83 (0x53) wide.
        if (!GameConfig.AUTO_STYLE_ALL_CHANGE)
        {
            for (int m = 0; m < this._auto_number.Length; m++)
            {
                this._auto_number[m].transform.localScale = Vector3.one;
            }
            // Index 0 holds the ones digit, so it takes the largest x and higher digits step left,
            // 21.5 apart for one to three digits and 19 apart for four. num3 is always 1 to 4
            // after the range check, so no other case is reached.
            switch (num3)
            {
                case 1:
                    this._auto_number[0].transform.localPosition = new Vector3(23.8f, 19.2f, 0f);
                    return;

                case 2:
                    this._auto_number[0].transform.localPosition = new Vector3(31.55f, 19.2f, 0f);
                    this._auto_number[1].transform.localPosition = new Vector3(10.05f, 19.2f, 0f);
                    return;

                case 3:
                    this._auto_number[0].transform.localPosition = new Vector3(45.3f, 19.2f, 0f);
                    this._auto_number[1].transform.localPosition = new Vector3(23.8f, 19.2f, 0f);
                    this._auto_number[2].transform.localPosition = new Vector3(2.3f, 19.2f, 0f);
                    return;

                case 4:
                {
                    for (int n = 0; n < this._auto_number.Length; n++)
                    {
                        this._auto_number[n].transform.localScale = new Vector3(0.88f, 1f, 1f);
                    }
                    this._auto_number[0].transform.localPosition = new Vector3(50.7f, 19.2f, 0f);
                    this._auto_number[1].transform.localPosition = new Vector3(31.7f, 19.2f, 0f);
                    this._auto_number[2].transform.localPosition = new Vector3(12.7f, 19.2f, 0f);
                    this._auto_number[3].transform.localPosition = new Vector3(-6.3f, 19.2f, 0f);
                    UIWidget widget = this._btn_auto.transform.Find("Label").GetComponent<UIWidget>();
                    widget.SetDimensions(0x53, widget.height);
                    return;
                }
            }
            return;
        }
        // With AUTO_STYLE_ALL_CHANGE set, every count uses the 0.88 width and the 83-wide label.
        // Digits sit 19 apart, for example three digits at x 42.2, 23.2 and 4.2.
        for (int i1 = 0; i1 < this._auto_number.Length; i1++)
        {
            this._auto_number[i1].transform.localScale = new Vector3(0.88f, 1f, 1f);
        }
        UIWidget widget2 = this._btn_auto.transform.Find("Label").GetComponent<UISprite>();
        widget2.SetDimensions(0x53, widget2.height);
        switch (num3)
        {
            case 1:
                this._auto_number[0].transform.localPosition = new Vector3(23.2f, 19.2f, 0f);
                break;

            case 2:
                this._auto_number[0].transform.localPosition = new Vector3(31.7f, 19.2f, 0f);
                this._auto_number[1].transform.localPosition = new Vector3(12.7f, 19.2f, 0f);
                break;

            case 3:
                this._auto_number[0].transform.localPosition = new Vector3(42.2f, 19.2f, 0f);
                this._auto_number[1].transform.localPosition = new Vector3(23.2f, 19.2f, 0f);
                this._auto_number[2].transform.localPosition = new Vector3(4.2f, 19.2f, 0f);
                break;

            case 4:
                this._auto_number[0].transform.localPosition = new Vector3(50.7f, 19.2f, 0f);
                this._auto_number[1].transform.localPosition = new Vector3(31.7f, 19.2f, 0f);
                this._auto_number[2].transform.localPosition = new Vector3(12.7f, 19.2f, 0f);
                this._auto_number[3].transform.localPosition = new Vector3(-6.3f, 19.2f, 0f);
                break;
        }
        // Writes each digit's x scale to the error log on every call that takes this path.
        for (int i2 = 0; i2 < this._auto_number.Length; i2++)
        {
            UnityEngine.Debug.LogError("_auto_number[i].transform.localScale.x = " + this._auto_number[i2].transform.localScale.x);
        }
    }

    public override void changeMode(bool isFull)
    {
        // Looks up six children by path on each call. Both branches set the same properties, so
        // switching back and forth restores each layout, except for bg's own position, which only
        // the normal branch resets to zero.
        GameObject obj2 = base.bindGameObject("menu_info");
        GameObject obj3 = base.bindGameObject("bg");
        GameObject obj4 = base.bindGameObject("mario_info");
        GameObject obj5 = base.bindGameObject("menu_button_1");
        GameObject obj6 = base.bindGameObject("menu_button_2");
        GameObject obj7 = base.bindGameObject("menu_button_3");
        if (isFull)
        {
            // The full layout enlarges menu_info by 1.31, hides bgright_inv, widens bgleft to 1280
            // by 154, moves menu_button_1 to y -1000 and scales menu_button_3 by 1.3.
            obj2.transform.localPosition = new Vector3(218f, -85f, 0f);
            obj2.transform.localScale = new Vector3(1.31f, 1.31f, 1f);
            obj3.transform.Find("bgright_inv").gameObject.SetActive(false);
            obj3.transform.Find("bgleft").gameObject.transform.localPosition = new Vector3(640f, -400f, 1f);
            obj3.transform.Find("bgleft").GetComponent<UISprite>().SetDimensions(0x500, 0x9a);
            obj3.transform.Find("center").gameObject.transform.localPosition = new Vector3(2f, 36f, 1f);
            obj3.transform.Find("center").gameObject.transform.localScale = new Vector3(1.33f, 1.2f, 1f);
            obj4.transform.localPosition = new Vector3(54.2f, -100.98f, 0f);
            obj4.transform.localScale = new Vector3(1.087f, 1f, 1f);
            obj5.transform.localPosition = new Vector3(0f, -1000f, 0f);
            obj6.transform.localPosition = new Vector3(337.6522f, 31.33501f, 0f);
            obj7.transform.localPosition = new Vector3(163.6359f, -23.38525f, 0f);
            obj7.transform.localScale = new Vector3(1.3f, 1.3f, 0f);
            // The auto button's hit box and background sprite are set together to 247 by 144, so
            // the clickable area matches the drawn size.
            BoxCollider component = this._btn_auto.GetComponent<BoxCollider>();
            component.size = new Vector3((float)0xf7, (float)0x90, 1f);
            GameObject gameObject = this._btn_auto.transform.Find("Background").gameObject;
            gameObject.GetComponentInChildren<UISprite>().SetDimensions(0xf7, 0x90);
            gameObject.transform.localPosition = new Vector3(-4.3f, -2.5f, 0f);
            // _LPC receives two positions in each layout. The full layout uses y -585 and -123,
            // against -575 and 10 in the normal one.
            this._LPC.SetMovePosition(new Vector3(193f, -585f, 0f), new Vector3(193f, -123f, 0f));
        }
        else
        {
            // The normal layout puts the containers back at zero with unit scale, shows
            // bgright_inv again and restores bgleft to 490 by 260.
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            obj3.transform.localPosition = Vector3.zero;
            obj3.transform.Find("bgright_inv").gameObject.SetActive(true);
            obj3.transform.Find("bgleft").gameObject.transform.localPosition = new Vector3(320f, -400f, 1f);
            obj3.transform.Find("bgleft").GetComponent<UISprite>().SetDimensions(490, 260);
            obj3.transform.Find("center").gameObject.transform.localPosition = new Vector3(-162f, 84f, 1f);
            obj3.transform.Find("center").gameObject.transform.localScale = Vector3.one;
            obj4.transform.localPosition = Vector3.zero;
            obj4.transform.localScale = Vector3.one;
            obj5.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj6.transform.localPosition = Vector3.zero;
            obj7.transform.localPosition = new Vector3(-30.15624f, 36.15049f, 0f);
            obj7.transform.localScale = Vector3.one;
            // The hit box and background shrink to 247 by 104, with the background raised to y
            // 4.5.
            BoxCollider collider2 = this._btn_auto.GetComponent<BoxCollider>();
            collider2.size = new Vector3((float)0xf7, (float)0x68, 1f);
            GameObject obj9 = this._btn_auto.transform.Find("Background").gameObject;
            obj9.GetComponentInChildren<UISprite>().SetDimensions(0xf7, 0x68);
            obj9.transform.localPosition = new Vector3(-4.3f, 4.5f, 0f);
            this._LPC.SetMovePosition(new Vector3(193f, -575f, 0f), new Vector3(193f, 10f, 0f));
        }
    }
}
