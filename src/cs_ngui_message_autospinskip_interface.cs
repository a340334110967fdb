// AutoSpin演出スキップ処理をリスポンスするクラス・インターフェース
public interface cs_ngui_message_autospinskip_interface {

	/// <summary>
	/// Neither method takes or returns a value, so any state lives in the implementer.
	/// </summary>
	void rejectAutoSpinSkip();
	void checkAutoSpinSkip();
	
}
