/*
 * Maps VIP levels to positions for one platform and version, with -1 standing for every level.
 */
using System;
using System.Collections.Generic;


public class cs_advertising_data_xml {           
    private int _version;
    private int _platform = -1;
    private Dictionary<int, int> _vipAndPosition = new Dictionary<int, int>();

    public cs_advertising_data_xml(int platform, int version)
    {
        _platform = platform;
        _version = version;        
    }

    public int Platform
    {
        get { return _platform; }
    }

    public int Version
    {
        get { return _version; }
    }

    public void InitVIPAndPosition(int vip, int Location)
    {        
        // Dictionary.Add throws on a repeated vip, so each level may be added only once.
        _vipAndPosition.Add(vip, Location);
    }

    // -1代表全體vip
    public int GetVIPToPosition(int vip)
    {
        // Lookup order is exact level, then the -1 entry, then 99. With {3:2, -1:5}, vip 3 gives 2
        // and vip 7 gives 5; without -1, vip 7 gives 99.
        if (_vipAndPosition.ContainsKey(vip))
        {            
            return _vipAndPosition[vip];            
        }

        if (_vipAndPosition.ContainsKey(-1))
        {
            return _vipAndPosition[-1];
        }
       
        return 99;
    }
}
