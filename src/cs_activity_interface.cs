/// <summary>
/// アクティビティのインターフェイス
/// </summary>
public interface cs_activity_interface {

	/// <summary>
	/// アクティビティを開く
	/// </summary>
	/// <param name="param">可変パラメータ</param>
	void open(object[] param);

	/// <summary>
	/// 「Go」ボタンクリック時の処理
	/// </summary>
	/// <param name="param">可変パラメータ</param>
	void go(object[] param);

	/// <summary>
	/// アクティビティの「報酬を受け取る」ボタンクリック時の処理
	/// </summary>
	/// <param name="param">可変パラメータ</param>
	void collect(object[] param);

	/// <summary>
	/// アクティビティから戻ってきた
	/// </summary>
	void collectComplete(object[] param);

	/// <summary>
	/// イベントから離れた
	/// </summary>
	void leave();

	/// <summary>
	/// 受け取ったデータを更新する
	/// </summary>
	void updateData(object[] param);
	
	
	/// <summary>
	/// アクティビティの状態をチェックする
	/// </summary>
	void check();

}
