using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race announcer and the race sound effects. The announcer's lines are built from clips of the
/// horse racing sound bundle ("voice_{lang}_{line}", horse numbers "voice_{lang}_horse_{n}", numbers
/// "voice_{lang}_num_{n}") and are spoken one clip after another; effects and music are the bundle's
/// "effect_horse_{name}" sounds played through the audio manager. The language kinds only name their voice.
/// </summary>
public abstract class RacingSoundBase : MonoBehaviour
{
	private const int MAX_HORSE = 8;
	private const int MAX_NUMBER = 100;

	private AudioSource _voice;
	private Queue<AudioClip> _voiceQueue = new Queue<AudioClip>();
	private List<string> _boundNames = new List<string>();
	private bool _isOn = true;

	/// <summary>
	/// Language part of the announcer's clip names.
	/// </summary>
	protected abstract string VoiceLanguage { get; }

	#region 載入
	/// <summary>
	/// Binds this voice's clips from the horse racing sound bundle just loaded by the audio manager.
	/// </summary>
	public void Load()
	{
		if (_voice == null)
		{
			_voice = gameObject.AddComponent<AudioSource>();
			_voice.loop = false;
		}

		cs_audio_manager am = cs_main.getInstance.getCsAudioM;
		string[] lines = new string[] {
			"first_1", "first_2", "first_double_odds", "first_god_horse", "highest_odd", "lowest_odd_win",
			"second_0", "second_1", "second_2", "sound3_1_1", "sound3_2_1", "sound4_0", "sound4_1",
			"sound5_1_1", "sound5_2_1", "sound6_1_1", "sound6_2_1", "sound6_double_line", "sound6_god_horse", "end" };
		for (int i = 0; i < lines.Length; i++)
		{
			bindVoice(am, lines[i]);
		}
		for (int i = 1; i <= MAX_HORSE; i++)
		{
			bindVoice(am, "horse_" + i);
		}
		for (int i = 0; i <= MAX_NUMBER; i++)
		{
			bindVoice(am, "num_" + i);
		}
	}

	public void UnLoad()
	{
		stopVoice();

		cs_audio_manager am = cs_main.getInstance.getCsAudioM;
		for (int i = 0; i < _boundNames.Count; i++)
		{
			am.breakSound(_boundNames[i]);
		}
		_boundNames.Clear();
	}

	private void bindVoice(cs_audio_manager am, string line)
	{
		string name = voiceName(line);
		am.bindSound(name);
		if (am.hasSound(name))
		{
			_boundNames.Add(name);
		}
	}
	#endregion

	#region 開關
	public void On()
	{
		_isOn = true;
	}

	public void Off()
	{
		_isOn = false;
		stopVoice();
	}
	#endregion

	#region 播報
	public void firstSound_1(int horse) { speak("first_1", "horse_" + horse); }
	public void firstSound_2(int horse) { speak("first_2", "horse_" + horse); }
	public void firstSound_DoubleOddModSound() { speak("first_double_odds"); }
	public void firstSound_GodHorse() { speak("first_god_horse"); }

	/// <summary>
	/// kind 0: the hot horse (value = its number); kind 1: the leader's odds (value = the odds); kind 2:
	/// no value.
	/// </summary>
	public void SecondSound(int kind, int value = -1)
	{
		string line = "second_" + kind;
		if (kind == 0)
			speak(line, "horse_" + value);
		else if (kind == 1)
			speak(line, "num_" + value);
		else
			speak(line);
	}

	public void Sound3_1_1(int horse) { speak("sound3_1_1", "horse_" + horse); }
	public void Sound3_2_1(int first, int second) { speak("sound3_2_1", "horse_" + first, "horse_" + second); }
	public void Sound4(int kind) { speak("sound4_" + kind); }
	public void Sound5_1_1(int horse) { speak("sound5_1_1", "horse_" + horse); }
	public void Sound5_2_1(int horse) { speak("sound5_2_1", "horse_" + horse); }
	public void Sound6_1_1(int horse) { speak("sound6_1_1", "horse_" + horse); }
	public void Sound6_2_1(int horse) { speak("sound6_2_1", "horse_" + horse); }
	public void Sound6_DoubleLine() { speak("sound6_double_line"); }
	public void Sound6_GodHorse() { speak("sound6_god_horse"); }
	public void Sound_End() { speak("end"); }
	public void HighestOddSound(int horse) { speak("highest_odd", "horse_" + horse); }
	public void LowestOddWinSound(int horse) { speak("lowest_odd_win", "horse_" + horse); }
	#endregion

	#region 音效
	public void MusicStart() { playEffect("music_start"); }
	public void PlayGambleMusic() { playEffect("music_gamble"); }
	public void PlayStartShotMusic() { playEffect("music_start_shot"); }
	public void PlaytenSecondMusic() { playEffect("music_ten_second"); }
	public void PlayaddBetSound() { playEffect("add_bet"); }
	public void PlaycheerSound() { playEffect("cheer"); }
	public void PlayfinalSound() { playEffect("final"); }
	public void PlaygunSound() { playEffect("gun"); }
	public void PlaynoWinSound() { playEffect("no_win"); }
	public void Playready1Sound() { playEffect("ready1"); }
	public void PlayReciprocalSound() { playEffect("reciprocal"); }
	public void PlayShutterSound() { playEffect("shutter"); }
	public void PlaySmallWinSound() { playEffect("small_win"); }
	public void PlaysprayMoneySoundSound() { playEffect("spray_money"); }
	public void PlaytenRepeatSound() { playEffect("ten_repeat"); }
	#endregion

	private string voiceName(string line)
	{
		return "voice_" + VoiceLanguage + "_" + line;
	}

	/// <summary>
	/// A new line cuts the one being spoken.
	/// </summary>
	private void speak(params string[] parts)
	{
		stopVoice();
		if (!_isOn)
			return;

		cs_audio_manager am = cs_main.getInstance.getCsAudioM;
		for (int i = 0; i < parts.Length; i++)
		{
			string name = voiceName(parts[i]);
			if (am.hasSound(name))
			{
				_voiceQueue.Enqueue(am.getAudioClip(name));
			}
		}
	}

	private void playEffect(string name)
	{
		if (!_isOn)
			return;

		cs_main.getInstance.getCsAudioM.playEffectSound("effect_horse_" + name, true);
	}

	private void stopVoice()
	{
		_voiceQueue.Clear();
		if (_voice != null && _voice.isPlaying)
		{
			_voice.Stop();
		}
	}

	void Update()
	{
		if (_voice == null || _voice.isPlaying || _voiceQueue.Count == 0)
			return;

		_voice.clip = _voiceQueue.Dequeue();
		_voice.Play();
	}
}
