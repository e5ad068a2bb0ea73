/*
 * Holds a net type's short and full names, rejected when null and fixed once constructed.
 */
namespace Prisarix.Acad;

public sealed class TbNetTypeDescriptor
{
    public TbNetTypeDescriptor(string shortName, string fullName)
    {
        Guard.ThrowIf.Argument.IsNull(shortName, nameof(shortName));
        Guard.ThrowIf.Argument.IsNull(fullName, nameof(fullName));

        ShortName = shortName;
        FullName = fullName;
    }

    public string ShortName { get; }

    public string FullName { get; }
}
