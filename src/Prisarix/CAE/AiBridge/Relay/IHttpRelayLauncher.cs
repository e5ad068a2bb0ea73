/*
 * Starts the HTTP relay and reports the outcome as an HttpRelayStart.
 */
namespace Prisarix.CAE.AiBridge.Relay;

public interface IHttpRelayLauncher
{
    HttpRelayStart Start();
}
