using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

/// <summary>
/// The sort orders taken on the ports of the controllers: each new signal put on a port gets the order after the
/// last one the port holds, so signals keep the sequence they are put on it in.
/// </summary>
internal sealed class PortOrders
{
    private readonly Dictionary<(int Device, int Port), int> _last = new();

    /// <summary>
    /// Starts from the orders the ports already hold: the device, the port and the sort order of each signal on one.
    /// </summary>
    public PortOrders(IEnumerable<(int device, int PortId, int SortOrder)> taken)
    {
        ThrowIf.Argument.IsNull(taken);

        foreach (var (device, port, order) in taken)
        {
            var key = (device, port);
            if (!_last.TryGetValue(key, out var last) || order > last)
                _last[key] = order;
        }
    }

    /// <summary>
    /// The sort order for the next signal put on the port <paramref name="port"/> of <paramref name="device"/>,
    /// taken at once: 0 on an empty port, otherwise one after the port's last.
    /// </summary>
    public int Next(int device, int port)
    {
        var key = (device, port);
        var next = _last.TryGetValue(key, out var last) ? last + 1 : 0;
        _last[key] = next;
        return next;
    }
}
