/*
 * Adds an icon plus a small icon that falls back to Icon whenever no small icon was set.
 */
using Prisarix.Reflection;

namespace Prisarix.Studio.Attributes;

public class ItemIconedAttribute : ItemAttribute
{
    private object _iconSmall;
    public object Icon { get; set; }
    public object IconSmall
    {
        get => _iconSmall ?? Icon;
        set => _iconSmall = value;
    }
}
