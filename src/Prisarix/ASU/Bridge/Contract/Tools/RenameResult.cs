/*
 * Holds a single Address string, and record equality compares that value.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools
{
    public sealed record RenameResult(string Address);
}
