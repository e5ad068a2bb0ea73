using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.Utils;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Адрес моста текущего пользователя. Это имя канала и имя маркера в локальном пространстве
/// сеанса. Оба имени строятся по <see cref="BridgeContract.CurrentUser"/>.
/// </summary>
[Component(typeof(IBridgeAddress))]
public sealed class CurrentUserBridgeAddress : IBridgeAddress
{

    /// <summary>Собирает имена по текущему пользователю.</summary>
    public CurrentUserBridgeAddress()
    {
        PipeName = AsuBridge.Product.PipeNameFor(BridgeContract.CurrentUser());
        // The Local prefix keeps the marker within the current session, so other sessions of the
        // same user do not collide.
        MarkerName = $@"Local\{PipeName}";
    }

    /// <inheritdoc/>
    public string PipeName { get; }

    /// <inheritdoc/>
    public string MarkerName { get; }
}
