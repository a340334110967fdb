/*
 * Names the six kinds of value that JSON defines.
 */
using System;


namespace Boomlagoon.JSON {
	
public enum JSONValueType {
    String,
    Number,
    Object,
    Array,
    Boolean,
    Null
}

}
