/*
 * Turns a bridge request into a response, given an ICallConfirmation for asking the user.
 */
using Prisarix.CAE.AiBridge.Contract;
using System.Text.Json;

namespace Prisarix.CAE.AiBridge.Channel;

public interface IBridgeHandler
{
    BridgeResponse Handle(BridgeRequest request, ICallConfirmation confirmation);
}
