/*
 * Gives the bridge its product description, toolbox and relay; the toolbox also supplies the
 * titles shown in call confirmations.
 */
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiBridge;

public interface IBridgeProduct
{
    BridgeProduct Product { get; }
    BridgeToolbox Tools { get; }
    ProductRelay Relay { get; }
}
