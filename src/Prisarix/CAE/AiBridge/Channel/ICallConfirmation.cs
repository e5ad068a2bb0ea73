/*
 * Decides whether a request may run; CallConfirmationService answers by asking the user.
 */
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiBridge.Channel;

public interface ICallConfirmation
{
    bool Confirm(BridgeRequest request);
}
