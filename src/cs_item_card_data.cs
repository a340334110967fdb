/*
 * A plain data holder for an item card: an id, an xml id, a count and a time-out flag, each behind
 * a get/set property with no checks.
 */
using UnityEngine;

public class cs_item_card_data {
  private uint _ID;
  private int _xmlID;
  private int _count;
  private bool _istimeOut;

  public cs_item_card_data() { }

  public uint ID {
    get {
      return _ID;
    }
    set {
      _ID = value;
    }
  }

  public int xmlID {
    get {
      return _xmlID;
    }
    set {
      _xmlID = value;
    }
  }

  public int count {
    get {
      return _count;
    }
    set {
      _count = value;
    }
  }

  public bool isTimeOut {
    get {
      return _istimeOut;
    }
    set {
      _istimeOut = value;
    }
  }
}
