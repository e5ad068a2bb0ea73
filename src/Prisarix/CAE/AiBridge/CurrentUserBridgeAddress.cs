using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Utils;

namespace Prisarix.CAE.AiBridge
{
    /// <summary>
    /// Points at the calling user's copy of the bridge. The pipe name is made for the product and the current user. The marker has the same name in the session's local namespace.
    /// </summary>
    [Component]
    public sealed class CurrentUserBridgeAddress : IBridgeAddress
    {
        public CurrentUserBridgeAddress(IBridgeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            PipeName = product.Product.PipeNameFor(BridgeContract.CurrentUser());
            // The Local prefix puts the marker in the session namespace, so other sessions of the
            // same user do not block this one.
            MarkerName = "Local\\" + PipeName;
        }

        public string PipeName { get; }

        public string MarkerName { get; }
    }
}
