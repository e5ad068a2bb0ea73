namespace Prisarix.Acad;

/// <summary>
/// One field of a registered data layout: its name, type, default value (a value type or a
/// string, or null when there is none) and its position in the layout.
/// </summary>
public sealed class DF_INFO
{
    public DF_INFO(string name, DF_Type type, object defVal, int index)
    {
        Name = name;
        Type = type;
        DefVal = defVal;
        Index = index;
    }

    public string Name { get; }

    public DF_Type Type { get; }

    /// <summary>
    /// Value a field takes when converted data has no field of this name; null when none.
    /// </summary>
    public object DefVal { get; }

    public int Index { get; }

    public override string ToString() => Index + ": " + Name + " (" + Type + ")";
}
