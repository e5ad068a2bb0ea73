/*
 * Hooks into net loading: when NetLoaded is called with a freshly loaded net, it hands that net to
 * the bus net builder's RouteWires, the only action taken. The builder is injected once and shared
 * across every load event.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Guard;
using Prisarix.OPS.Module;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Modul;

/// <summary>
/// Обработчик проверок при загрузке сети
/// </summary>
[Component]
public sealed class OpsProjectChecksOnLoadNetHandler : IProjectCheckOnNetLoadHandler
{
    private readonly IOpsBusNetBuilder _netBuilder;

    /// <summary>
    /// .ctor
    /// </summary>
    public OpsProjectChecksOnLoadNetHandler(IOpsBusNetBuilder netBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(netBuilder, nameof(netBuilder));
        _netBuilder = netBuilder;
    }

    /// <summary>
    /// .Net
    /// </summary>
    public void NetLoaded(IAcadNet net)
    {
        _netBuilder.RouteWires(net);
    }
}
