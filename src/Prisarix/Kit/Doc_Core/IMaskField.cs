/*
 * Describes a mask field by its path name plus prefix and suffix text.
 */
namespace Prisarix.Kit.Doc_Core
{
    public interface IMaskField
    {
        string PathName { get; }
        string Suffix { get; }
        string Prefix { get; }
    }
}
