/*
 * Poke activity event: the base constructor stores its data, and every interface method is empty,
 * so manager calls to it do nothing.
 */
using UnityEngine;
using TcpNet;

public class cs_activity_poke_event : cs_activity_base_event, cs_activity_interface
{
	public cs_activity_poke_event( cs_activity_data_xml data ) : base(data) {
		
	}

	public void open( object[] param ){}
	public void go( object[] param ){}
	public void collect( object[] param ){}
	public void collectComplete( object[] param ){}
	public void leave(){}
	public void updateData( object[] param ){}
	public void check(){}
}
