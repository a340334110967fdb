/// <summary>
/// Holds one bingo line as an id and an integer array.
/// </summary>
public class cs_bingo_lines_data_xml {           
    private int _id;
    /// <summary>
    /// The constructor replaces this array with the caller's, whatever its length.
    /// </summary>
    private int[] _content = new int[5];

    public cs_bingo_lines_data_xml(
        int id,
        int[] content)
    {            
        _id = id;
        _content = content;
    }

    public int getId
    {
        get { return _id; }
    }

    public int[] getContent
    {
        get { return _content; }
    }    
}
