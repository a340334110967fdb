/*
 * Shows a one-button message dialog whose content is applied through loadMsgContent. content[2],
 * read as a string, picks an optional effect: "ADEffect" plays effect_particle with effect_sound,
 * and "dayquiz" activates and plays effect_particle_quest and activates the sound object before
 * playing it. OK runs enterMsgCallback with the content and clears the message.
 */
using UnityEngine;
using System.Collections;
using System;

public sealed class cs_ngui_message_TOTO1_OK : cs_ngui_base
{
	GameObject _btn_ok;
	
	ArrayList _content;

	public cs_ngui_message_TOTO1_OK(ArrayList content) : base(true, false, null)
	{
		_prefabName = "message/panel_message_TOTO1_OK";
		_pixelPerfect = false;
		_content = content;
	}
	
	protected override void V_Create()
	{
		_btn_ok =  bindGameObject("button_ok");
		if( _content !=null){
			loadMsgContent(_content);
		}

		// Random.Range with int bounds excludes the upper one, so this yields 0 to 7.
		int ranking = UnityEngine.Random.Range(0, 8);

		// The Count check guards the content[2] read; content with fewer than three entries shows
		// no effect.
		if(_content != null && _content.Count >= 3){

			if( GameConfig.DEBUG )
				Debug.Log (_content[2].ToString() + "<---");

			if(_content[2].ToString() == "ADEffect"){
				bindGameObject ("effect_particle").SetActive(true);
								bindGameObject ("effect_particle").GetComponent<ParticleSystem>().Play();
				// The sound is bound to this panel under the name effect_sound before
				// playEffectSound is called with that name.
				cs_main.getInstance.getCsAudioM.bindSound("effect_sound",_panelGameObj,string.Empty );
				cs_main.getInstance.getCsAudioM.playEffectSound ("effect_sound", true);

			}
			if(_content[2].ToString() == "dayquiz"){
				bindGameObject ("effect_particle_quest").SetActive(true);
				bindGameObject ("effect_sound").SetActive(true);
				bindGameObject ("effect_particle_quest").GetComponent<ParticleSystem>().Play();
				cs_main.getInstance.getCsAudioM.bindSound("effect_sound",_panelGameObj,string.Empty );
				cs_main.getInstance.getCsAudioM.playEffectSound ("effect_sound", true);
			}
			

		
		}

		setOrder(DefNguiOrder.MESSAGE);
	
	}
	
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if( e.evnetType == NguiEventType.onClick)
		{
			if( e.fromGameObj.Equals(_btn_ok))
			{
				enterMsgCallback( _content );
				cs_main.getInstance.getCsMM.clearMessage();
			}
			// Every click is consumed, whether or not it hit the OK button.
			return true;
		}
		return false;
	}
	
	protected override void V_postVisible(bool isVisible)
	{
	}
	
	protected override void V_Destroy()
	{

	}
}
