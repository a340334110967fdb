/// <summary>
/// Holds an id, a length and three bytes, and compares two records by their length and only the
/// bytes that the length covers.
/// </summary>
public class cs_emojiutf8_data_xml
{
	private byte _id;
	private byte _len;
	private byte _byte1;
	private byte _byte2;
	private byte _byte3;
	
	public cs_emojiutf8_data_xml(byte id, byte len, byte byte1, byte byte2, byte byte3)
	{
		_id = id;
		_len = len;
		_byte1 = byte1;
		_byte2 = byte2;
		_byte3 = byte3;
	}
	
	public byte ID
	{
		get { return _id; }
	}
	
	public byte Len
	{
		get { return _len; }
	}
	
	public byte Byte1
	{
		get { return _byte1; }
	}
	
	public byte Byte2
	{
		get { return _byte2; }
	}
	
	public byte Byte3
	{
		get { return _byte3; }
	}
	
	public bool IsIdenticalTo(cs_emojiutf8_data_xml input)
	{
		// The id is never compared. With a length of 1 only Byte1 is checked, so records that
		// differ only in Byte2 or Byte3 count as identical. A null input throws on its first read.
		if(input.Len != _len) return false;
		if(input.Byte1 != _byte1) return false;
		if(_len >= 2) if(input.Byte2 != _byte2) return false;
		if(_len >= 3) if(input.Byte3 != _byte3) return false;
		return true;
	}
}
