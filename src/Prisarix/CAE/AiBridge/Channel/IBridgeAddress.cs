/*
 * Supplies two names for the bridge channel: a pipe name and a marker name.
 */
namespace Prisarix.CAE.AiBridge.Channel;

public interface IBridgeAddress
{
    string PipeName { get; }
    string MarkerName { get; }
}
