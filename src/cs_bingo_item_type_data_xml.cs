/// <summary>
/// Pairs a bingo item type id with a double value, both set once by the constructor and exposed
/// read-only.
/// </summary>
public class cs_bingo_item_type_data_xml {           
    private int _id;    
    private double _item_type_value;

    public cs_bingo_item_type_data_xml(
        int id,
        double item_type_value)
    {            
        _id = id;
        _item_type_value = item_type_value;
    }

    public int id
    {
        get { return _id; }
    }

    public double item_type_value
    {
        get { return _item_type_value; }
    }    
}
