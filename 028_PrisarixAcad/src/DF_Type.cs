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
    T_REFARRAY = 23
}
