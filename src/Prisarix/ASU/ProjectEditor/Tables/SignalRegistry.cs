using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.ProjectEditor.Tables;

/// <summary>
/// Счётчик каналов сетки сигналов: сколько каналов каждого вида нужно показанным сигналам.
/// </summary>
internal static class SignalRegistry
{
    /// <summary>
    /// Сводка «AI: 4 · DI: 2» по видам портов, которые просят сигналы <paramref name="signals"/>; сигнал,
    /// встреченный несколько раз, считается один раз; пустая строка, когда сигналов нет.
    /// </summary>
    public static string CounterOf(IEnumerable<DeviceConnection> signals)
    {
        Guard.ThrowIf.Argument.IsNull(signals);
        return FillText.Summary(signals
            .GroupBy(signal => signal.Key)
            .Select(same => PortKind.NeededBy(same.First().Connection.ConnectionType()))
            .ToImmutableArray());
    }
}
