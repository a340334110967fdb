/// <summary>
/// Holds one bingo item pack offer (id, item count, price, discount, a cooldown in seconds and a
/// recommend value), fixed by the constructor and exposed through read-only getters.
/// </summary>
public class cs_bingo_item_pack_data_xml {           
    private int _id;    
    private int _item_number;    
    private int _price;    
    private int _discount;    
    private int _cd_sec;    
    private int _recommend;         

    public cs_bingo_item_pack_data_xml(
        int id,
        int item_number,
        int price,
        int discount,
        int sec,
        int recommend)
    {            
        _id = id;
        _item_number = item_number;        
        _price = price;        
        _discount = discount;        
        // The constructor parameter sec ends up here and is read back through getCDSec.
        _cd_sec = sec;        
        _recommend = recommend;
    }

    public int getId
    {
        get { return _id; }
    }

    public int getItemNumber
    {
        get { return _item_number; }
    }

    public int getPrice
    {
        get { return _price; }
    }

    public int getDiscount
    {
        get { return _discount; }
    }

    public int getCDSec
    {
        get { return _cd_sec; }
    }

    public int getRecommend
    {
        get { return _recommend; }
    }    
}
