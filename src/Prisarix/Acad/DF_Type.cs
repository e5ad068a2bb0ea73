namespace Prisarix.Acad;

/// <summary>
/// Тип приведен.
/// </summary>
public enum DF_Type
{
    /// <summary>
    /// Numbers are not in declaration order; T_BOOL is 4 and values are matched by number.
    /// </summary>
    None = 0,
    T_INT = 1,
    T_INTARRAY = 2,
    T_DOUBLE = 7,
    T_DOUBLEARRAY = 8,
    T_CSTR = 9,
    T_CSTRARRAY = 10,
    T_LONG = 13,
    T_VID = 17,
    T_VIDARRAY = 18,
    T_BOOL = 4,
    T_BOOLARRAY = 19,
    T_HID = 20,
    T_HIDARRAY = 21,
    T_REF = 22,
    T_REFARRAY = 23,
    T_OID = 24,
    T_OIDARRAY = 25,

    // Other names the callers give to the same types.
    Unknown = None,
    DF_INTEGER = T_INT,
    DF_INTEGER_ARRAY = T_INTARRAY,
    DF_DOUBLE = T_DOUBLE,
    DF_DOUBLE_ARRAY = T_DOUBLEARRAY,
    DF_LONG = T_LONG,
    DF_STRING = T_CSTR,
    DF_STRING_ARRAY = T_CSTRARRAY,
    DF_GLOBAL_ID = T_VID,
    DF_GLOBAL_ID_ARRAY = T_VIDARRAY,
    DF_BOOL = T_BOOL,
    DF_BOOL_ARRAY = T_BOOLARRAY,
    DF_HP_OBJECTID = T_HID,
    DF_HP_OBJECTID_ARRAY = T_HIDARRAY,
    DF_REFERENCE = T_REF,
    DF_REFERENCE_ARRAY = T_REFARRAY,
    DF_OBJECTID = T_OID,
    DF_OBJECTID_ARRAY = T_OIDARRAY,

    // The codes of the stored property kinds of UGO types.
    N = T_INT,
    ListN = T_INTARRAY,
    LN = T_DOUBLE,
    ListLn = T_DOUBLEARRAY,
    NPE = T_CSTR,              // a text or an item of a list
    ListNpe = T_CSTRARRAY,
    IDOUI = T_VID,
    ListIdoui = T_VIDARRAY,
    N10 = T_BOOL,              // yes/no
    ListN10 = T_BOOLARRAY,
    N30 = T_LONG,
    AcadData = T_HID,          // a child data object, kept by a hard pointer
    AcadDataArray = T_HIDARRAY,
    AcadObjectRef = T_REF,     // a reference to another object
    AcadObjectRefArray = T_REFARRAY,
    Gr = 26,                   // a group of properties
    Ups = 27,
    Vs = 28,
    Tu = 29
}
