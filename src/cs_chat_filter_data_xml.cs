/// <summary>
/// Holds an integer id and a content string, both fixed by the constructor.
/// </summary>
public class cs_chat_filter_data_xml 
{
	private int		_id;			
	private string	_content;			
	
	public cs_chat_filter_data_xml (int id, string content) 
	{
		_id = id;
		_content = content;
	}
	
    public int getId
    {
        get { return _id; }
    }

	public string getContent
	{
		get { return _content; }
	}
}
