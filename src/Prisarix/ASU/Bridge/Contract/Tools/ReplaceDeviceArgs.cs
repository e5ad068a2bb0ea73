/*
 * Requires a Record string, while Device and Node are optional and default to null.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools
{
    public sealed record ReplaceDeviceArgs(string Record, string? Device = null, string? Node = null);
}
