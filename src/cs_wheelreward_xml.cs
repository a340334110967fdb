/// <summary>
/// One row of wheelreward.xml: a daily-login wheel reward type, its name (a string.xml id) and its sprite.
/// </summary>
public class cs_wheelreward_xml
{
	public int		id;
	public int		type;
	public int		name;
	public string	image_name;

	public cs_wheelreward_xml (int id, int type, int name, string image_name)
	{
		this.id			= id;
		this.type		= type;
		this.name		= name;
		this.image_name	= image_name;
	}
}
