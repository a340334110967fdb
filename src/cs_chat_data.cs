/// <summary>
/// 一則聊天訊息: 說話者(帳號, 登入方式, 網路 UID, 頭像), 內容或表情, 牌桌座位.
/// System lines carry only the content.
/// </summary>
public class cs_chat_data
{
	private bool _is_system = false;
	private int _acc_id = -1;
	private int _login_type = -1;
	private int _face_index = -1;
	private string _name = string.Empty;
	private string _content = string.Empty;
	private string _web_uid = string.Empty;
	private int _emotion_id = 0;
	private int _seat_id = 0;

	public bool IsSystem { get { return _is_system; } set { _is_system = value; } }
	public int AccID { get { return _acc_id; } set { _acc_id = value; } }
	public int LoginType { get { return _login_type; } set { _login_type = value; } }
	public int FaceIndex { get { return _face_index; } set { _face_index = value; } }
	public string Name { get { return _name; } set { _name = value; } }
	public string Content { get { return _content; } set { _content = value; } }
	public string WebUID { get { return _web_uid; } set { _web_uid = value; } }
	public int EmotionID { get { return _emotion_id; } set { _emotion_id = value; } }
	public int SeatID { get { return _seat_id; } set { _seat_id = value; } }

	/// <summary>
	/// 表情訊息: an emotion id above 0 is shown instead of text.
	/// </summary>
	public bool IsEmotion { get { return _emotion_id > 0; } }
}
