/*
 * Holds one lottery combination row: an id, the counts of selected and winning numbers, a total
 * ticket count and an array of match ticket values.
 */
using UnityEngine;

public class cs_lottery_combo_xml  
{
	private int 	_id;			
	private int		_total_sel_number;
	private int		_total_winning_number;		
	private int 	_total_ticket;			
	private int[] 	_total_match_ticket;		

	public cs_lottery_combo_xml (int id, int total_sel_number, int total_winning_number, int total_ticket, int[] total_match_ticket) 
	{
		_id					= id;
		_total_sel_number	= total_sel_number;
		_total_winning_number= total_winning_number;
		_total_ticket		= total_ticket;
		// The array is stored as passed, not copied, and getTotalMatchTicket returns that same
		// array. The caller and every reader therefore share it.
		_total_match_ticket	= total_match_ticket;
	}
	
    public int getId
    {
        get { return _id; }
    }

	public int getTotalSelNumber  
	{
		get { return _total_sel_number; }
	}

	public int getTotalWinningNumber 
	{
		get { return _total_winning_number; }
	}

	public int getTotalTicket 
	{
		get { return _total_ticket; }
	}

	public int[] getTotalMatchTicket 
	{
		get { return _total_match_ticket; }
	}
}
