/*
 * Pairs an Address with a Device string, and both are required positional parameters.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools
{
    public sealed record ReplaceDeviceResult(string Address, string Device);
}
