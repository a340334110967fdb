//---------------------------------
// one social-network account: its login web type and UID, and the game account id.
//---------------------------------
public class cs_web_UID_info
{
	//------------
	public uint acc_id;
	//------------
	public int login_web_type;
	//------------
	public string login_web_UID;
	//------------ UID string length, read before the string itself.
	public int strLenForRead_LoginWebUID;
}
