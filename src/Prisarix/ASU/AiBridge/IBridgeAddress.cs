/*
 * Supplies the pipe name and marker name that identify a bridge endpoint.
 */
namespace Prisarix.ASU.AiBridge
{
    public interface IBridgeAddress
    {
        string PipeName { get; }
        string MarkerName { get; }
    }
}
