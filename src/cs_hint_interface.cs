using System.Collections;

/// <summary>
/// ヒントを表示するインターフェイス
/// </summary>
public interface cs_hint_interface {

	/// <summary>
	/// ヒントを登録する
	/// </summary>
	/// <param name="args">可変パラメータ</param>
	void puchHint(ArrayList args);

	/// <summary>
	/// ヒントがあるかどうか
	/// </summary>
	bool hasHint();

	/// <summary>
	/// ヒントを一つ表示する
	/// </summary>
	void showNext();

	/// <summary>
	/// ヒントをアクティブsetter
	/// </summary>
	/// <param name="bEnable">アクティブ or 非アクティブ</param>
	void enable(bool bEnable);
	/// <summary>
	/// ヒントをアクティブgetter
	/// </summary>
	/// <returns>アクティブかどうか</returns>
	bool isEnable();
	
	/// <summary>
	/// 停止
	/// </summary>
	void delay(bool bEnable);
	/// <summary>
	/// 停止かどうか
	/// </summary>
	/// <returns>停止状態かどうか</returns>
	bool isDelay();
	
	/// <summary>
	/// 実績達成ヒントの登録済みリストをクリア
	/// </summary>
	void cleatAchClientControlList();
}
