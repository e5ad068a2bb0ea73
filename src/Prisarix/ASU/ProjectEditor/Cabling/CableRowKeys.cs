using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
/// Ключи строк таблицы кабелей — неизменных значений, адресующих строку в аккордеоне.
/// </summary>
internal static class CableRowKeys
{
    /// <summary>
    /// Ключ строки группы кабелей листа, в котором лежит начальная точка <paramref name="start"/>.
    /// </summary>
    public static TreeRowKey Of(CablePoint start)
    {
        Guard.ThrowIf.Argument.IsNull(start);
        // The group row is addressed by the sheet id, and the sheet itself is carried as the key
        // payload.
        return new TreeRowKey(
            new ProjectRowKey(typeof(CableGroupTreeItem), start.Place.Id),
            null,
            null,
            start.Place);
    }

    /// <summary>
    /// Ключ строки кабеля <paramref name="line"/>.
    /// </summary>
    public static TreeRowKey Of(CableLineKey line)
    {
        // The numeric id is zero for every line; rows are told apart only by the line key.
        return new TreeRowKey(new ProjectRowKey(typeof(CableLineTreeItem), 0), null, null, line);
    }

    /// <summary>
    /// Ключ строки пролёта <paramref name="span"/>.
    /// </summary>
    public static TreeRowKey Of(CableSpanKey span)
    {
        return new TreeRowKey(new ProjectRowKey(typeof(CableSpanTreeItem), 0), null, null, span);
    }

    /// <summary>
    /// Ключ строки первого пролёта сигналов проекта, который есть среди пролётов кабелей;
    /// <c>null</c>, когда такого нет.
    /// </summary>
    public static TreeRowKey? OfFirst(ImmutableArray<CableLine> lines, ImmutableArray<DeviceConnection> signals)
    {
        // A set, so each signal is checked in constant time; duplicate span keys collapse.
        var spans = lines.SelectMany(line => line.Spans).Select(span => span.Key).ToHashSet();
        // Signal order decides which span comes first, not the order of the cable lines.
        foreach (var span in signals.Select(signal => CableSpanKey.OfSignal(signal.Key)))
        {
            if (spans.Contains(span))
            {
                return Of(span);
            }
        }

        return null;
    }

    /// <summary>
    /// Ключ строки группы кабелей, начальная точка которых в листе <paramref name="place"/>,
    /// — <c>null</c>, когда такой строки нет.
    /// </summary>
    public static TreeRowKey? From(ImmutableArray<CableLine> lines, SpatialKey place)
    {
        // Only each line's first span is checked, so a line whose later span starts in the place
        // is not found; Spans[0] throws for a line with no spans.
        var start = lines.Select(line => line.Spans[0]).Select(span => span.From).FirstOrDefault(point => point.Place == place);
        return start is null ? null : Of(start);
    }
}
