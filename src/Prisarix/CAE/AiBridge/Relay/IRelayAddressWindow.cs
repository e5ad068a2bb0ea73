/*
 * Shows the relay addresses for a given HttpRelayState.
 */
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiBridge.Relay;

public interface IRelayAddressWindow
{
    void Show(HttpRelayState state);
}
