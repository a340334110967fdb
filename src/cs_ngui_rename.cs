/*
 * A lobby panel where the player picks a nickname and a profile icon. Showing the panel seeds a
 * random name from cs_rename_data.rndNamePool and a random icon. A RENAME notification of kind
 * 1000 instead loads the current nickname and calls ApplyVisible(true). Typing and submitting copy
 * the input into _name and revalidate it, which enables or disables the OK button and recolours
 * the label. OK forwards name and icon to cs_lobby_main.RenamePostProcess or queues message 2254,
 * and the panel is hidden either way.
 */
using System;
using System.Collections;
using UnityEngine;

public class cs_ngui_rename : cs_ngui_base
{
    private GameObject _obj_ok;
    private GameObject _obj_no;
    private GameObject _obj_name;
    private GameObject _obj_face;
    private GameObject _obj_reroll;

    private UILabel _label_name;
    private UILabel _label_warning;

    private UIButton _btn_enter;
    private UIInput _input_name;

    /// 현재 사용자가 입력한 텍스트.
    private string _name;
    /// 사용자 프로필 이미지 인덱스. (0,1,2....)
    private int _profileImage;

    /// @brief binding
    public cs_ngui_rename() : base(false, false, null)
    {
        _prefabName = "lobby/panel_rename";
        _pixelPerfect = false;

        attachObesrvCb(RenameObs.Instance);
    }

    protected override void V_Create()
    {
        _obj_ok = bindGameObject("button_ok");
        _obj_no = bindGameObject("button_no");
        _obj_reroll = bindGameObject("panel_face/button_reroll");

        _obj_name = bindGameObject("label_name");
        _obj_face = bindGameObject("panel_face/texture_face");

        _label_name = bindLabel("label_name");
        _label_warning = bindLabel("label_warning");
        // The OK button and the input come from the bound objects, so the label_name object must
        // carry a UIInput.
        _btn_enter = _obj_ok.GetComponent<UIButton>();

        _input_name = _obj_name.GetComponent<UIInput>();

        setOrder(DefNguiOrder.RENAME);
        visible = false;
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_obj_no))
            {
                visible = false;
                return true;
            }
            else if (e.fromGameObj.Equals(_obj_ok))
            {
                // _name holds the last typed or submitted text, or the seeded name if the user
                // never typed.
                if (ValidateAndUpdateUI() == true)
                {
                    cs_lobby_main.getInstance.RenamePostProcess(_name, _profileImage);
                }
                else
                {
                    // 2254.닉네임이 잘못되었습니다.
                    var list = new ArrayList();
                    list.Add(0);
                    list.Add(2254);
                    list.Add(false);
                    cs_main.getInstance.getCsMM.addMessage(1, list, MsgUniqueType.NORMAL);
                }
                visible = false;

                return true;
            }
            else if (e.fromGameObj.Equals(_obj_reroll))
            {
                // The icon index wraps around, so if ICON_COUNT were 4, index 3 becomes 0.
                _profileImage = (_profileImage + 1) % cs_rename_data.ICON_COUNT;
                GMethod.showLocalProfileImage(_obj_face, _profileImage, 1);
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (e.evnetType == NguiEventType.onInput)
        {
            _name = _input_name.value;
            ValidateAndUpdateUI();
            return true;
        }
        else if (e.evnetType == NguiEventType.onSubmit)
        {
            if (e.fromGameObj.Equals(_obj_name))
            {
                _name = _input_name.value;
                ValidateAndUpdateUI();
                return true;
            }
            else
            {
                // A submit from any other object only logs both instance IDs and falls through to
                // return false, leaving the event unhandled.
                Debug.LogWarning("from: " + e.fromGameObj.GetInstanceID() + " , " + _obj_name.GetInstanceID());
            }
        }
        return false;


    }

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		switch(suject.getSubjectKind())
		{
		case SubjectKind.RENAME:
		{
			switch(notify_kind)
			{
			case 1000:
			{
				cs_player_self_data m_info = cs_player_self_data.getInstance;
				_name = m_info.full_show_info.nickname;

				_label_name.text = _name;
				UpdateInputState(_name);
				ApplyVisible(true);
			}
			break;
			}
		}
		break;
		}
	}

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible == true)
        {
            if (createFinished == false)
            {
                // The panel is created lazily on first show, so the V_Create bindings exist before
                // the fields below are used.
                create(DefNguiNameID.RENAME, true);
            }

            // This reseeds Unity's global generator from a fresh GUID hash, so the picks differ
            // between openings and other UnityEngine.Random users are reseeded too.
            UnityEngine.Random.InitState(System.Guid.NewGuid().GetHashCode());
            var num = UnityEngine.Random.Range(0, cs_rename_data.rndNamePool.Length);
            _name = cs_rename_data.rndNamePool[num];
            _label_name.text = _name;
            UpdateInputState(_name);

            UnityEngine.Random.InitState(System.Guid.NewGuid().GetHashCode());
            // Range(int, int) excludes its maximum, so with ICON_COUNT 4 this yields 0 to 2 and
            // the last icon is reachable only through reroll.
            _profileImage = UnityEngine.Random.Range(0, cs_rename_data.ICON_COUNT - 1);

            GMethod.showLocalProfileImage(_obj_face, _profileImage, 1);
        }

        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {

    }

    /// <summary>
    /// Unlike ValidateAndUpdateUI, this skips the 12 character check, leaves the warning label and
    /// _name untouched, and validates the argument.
    /// </summary>
    private bool UpdateInputState(string name)
    {
        var err = cs_rename_data.Validate(name, false);
        if (err.Equals(string.Empty) == false)
        {
            _btn_enter.isEnabled = false;
            _label_name.color = Color.red;
            return false;
        }

        _btn_enter.isEnabled = true;
        // The valid colour is RGB 101, 38, 0 scaled to the 0 to 1 range.
        _label_name.color = new Color(101f / 255f, 38f / 255f, 0f);
        return true;
    }

    /// TEXT value에 반영다음 UI에도 반영된다.
    private bool ValidateAndUpdateUI()
    {
        var err = cs_rename_data.Validate(_name, false);

        // The length check wins over the Validate result: a name of more than 12 characters shows
        // warning 2253 and returns before err is consulted.
        if (_name.Length > 12)
        {
            _label_name.color = Color.red;
            _btn_enter.isEnabled = false;
            _label_warning.text = GMethod.getLocalizeString("2253");

            return false;
        }

        // Within the length limit, the warning label is reset to string 2252 whether or not err is
        // empty.
        _label_warning.text = GMethod.getLocalizeString("2252");

        if (err.Equals(string.Empty) == false)
        {
            _label_name.color = Color.red;
            _btn_enter.isEnabled = false;

            // For errors mentioning "empty" or "4byteutf8", _name is cleared, but the input field
            // keeps its text.
            if (err.Contains("empty") == true)
            {
                _name = string.Empty;
            }

            if (err.Contains("4byteutf8") == true)
            {
                _name = string.Empty;
            }

            return false;
        }
        _btn_enter.isEnabled = true;
        _label_name.color = new Color(101f / 255f, 38f / 255f, 0f);
        return true;

    }

}
