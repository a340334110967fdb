using UnityEngine;

/// <summary>
/// Raw gift fields as received. reasonParam packs the reason into its low byte and a parameter into
/// the next byte.
/// </summary>
public class cs_gift_data
{
	private uint _wReasonParam = 0;
	private uint _wShopID = 0;
	private uint _wProto = 0;
	private uint _wCount = 0;

	/// <summary>
	/// Initializes a new instance of the <see cref="cs_gift_data"/> class.
	/// </summary>
	public cs_gift_data ()
	{
	}

	public uint reasonParam
	{
		get { return _wReasonParam; }
		set { _wReasonParam = value; }
	}

	public uint shopID
	{
		get { return _wShopID; }
		set { _wShopID = value; }
	}

	public uint proto
	{
		get { return _wProto; }
		set { _wProto = value; }
	}

	public uint count
	{
		get { return _wCount; }
		set { _wCount = value; }
	}

	/// <summary>
	/// Gets the reason.
	/// </summary>
	/// <returns>The reason.</returns>
	public uint getReason()
	{
		// Only bits 0 to 7 are kept; for example, 0x0204 gives reason 4.
		return (_wReasonParam & 0x00FF);
	}

	/// <summary>
	/// Gets the param.
	/// </summary>
	/// <returns>The param.</returns>
	public uint getParam()
	{
		// Bits 8 to 15 are shifted down, so 0x0204 gives parameter 2. Any bits above 15 are
		// ignored by both getters.
		return ((_wReasonParam & 0xFF00) >> 8);
	}
}
