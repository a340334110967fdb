/// <summary>
/// One coin bank (piggy bank) as the server reports it: its id, the seconds left as text, the coins in it and
/// its limit, the payment item that opens it, and the price the store reports for it.
/// </summary>
public class cs_coinbank_data
{
	private int		_id;
	private string	_limit_time;
	private double	_now_coin;
	private double	_up_limit_coin;
	private int		_payment_item;
	private string	_pay_money = string.Empty;

	public cs_coinbank_data (int id, string limit_time, double now_coin, double up_limit_coin, int payment_item)
	{
		_id				= id;
		_limit_time		= limit_time;
		_now_coin		= now_coin;
		_up_limit_coin	= up_limit_coin;
		_payment_item	= payment_item;
	}

	public int ID
	{
		get { return _id; }
		set { _id = value; }
	}

	public string LimitTime
	{
		get { return _limit_time; }
		set { _limit_time = value; }
	}

	public double NowCoin
	{
		get { return _now_coin; }
		set { _now_coin = value; }
	}

	public double UpLimitCoin
	{
		get { return _up_limit_coin; }
		set { _up_limit_coin = value; }
	}

	public int PaymentItem
	{
		get { return _payment_item; }
		set { _payment_item = value; }
	}

	public string PayMoney
	{
		get { return _pay_money; }
		set { _pay_money = value; }
	}
}
