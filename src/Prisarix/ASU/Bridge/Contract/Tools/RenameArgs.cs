/*
 * All seven string fields default to null, so a caller may supply any subset of them.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools
{
    public sealed record RenameArgs(string? Element = null, string? Node = null, string? Cabinet = null,
        string? Device = null, string? Code = null, string? Title = null, string? Name = null);
}
