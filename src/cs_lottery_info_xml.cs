/*
 * Holds one lottery schedule row: an id, a draw time given as weekday, hour and minute, a cooldown
 * in seconds and a ticket pay value.
 */
using UnityEngine;

public class cs_lottery_info_xml  
{
	private int 	_id;			
	private int		_draw_time_week_day;
	private int		_draw_time_hour;		
	private int		_draw_time_min;		
	private int		_cool_down_sec;		
	private int 	_ticket_pay;			


	public cs_lottery_info_xml (int id, int draw_time_week_day, int draw_time_hour, int draw_time_min, int cool_down_sec, int ticket_pay) 
	{
		// Values are stored as given with no range checks, so an hour of 25 or a negative cooldown
		// passes through unchanged.
		_id					= id;
		_draw_time_week_day	= draw_time_week_day;
		_draw_time_hour		= draw_time_hour;
		_draw_time_min		= draw_time_min;
		_cool_down_sec		= cool_down_sec;
		_ticket_pay			= ticket_pay;
	}
	
    public int getId
    {
        get { return _id; }
    }

	public int getDrawTimeWeekDay 
	{
		get { return _draw_time_week_day; }
	}

	public int getDrawTimeHour  
	{
		get { return _draw_time_hour; }
	}

	public int getDrawTimeMin 
	{
		get { return _draw_time_min; }
	}

	public int getCoolDownSec 
	{
		get { return _cool_down_sec; }
	}

	public int getTicketPay 
	{
		get { return _ticket_pay; }
	}

}
