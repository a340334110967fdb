/// <summary>
/// One row of themes.xml: a themed UI bundle (name such as "_lobby_theme"), the file it is published
/// under, and its version.
/// </summary>
public class cs_themes_data_xml
{
	private string	_name;
	private string	_file_name;
	private int		_ver;

	public cs_themes_data_xml (string name, string file_name, int ver)
	{
		_name		= name;
		_file_name	= file_name;
		_ver		= ver;
	}

	public string getName
	{
		get { return _name; }
	}

	public string getFileName
	{
		get { return _file_name; }
	}

	public int getVer
	{
		get { return _ver; }
	}
}
