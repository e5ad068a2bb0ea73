using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Guard;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.SCS;
using Prisarix.Studio;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Кладёт кабели на трассы графа.
/// </summary>
public static class CableLaying
{
    /// <summary>
    /// Программный комплекс кабельного дела.
    /// </summary>
    private const ApplicationTypeEnum Product = ApplicationTypeEnum.CableConstruction;

    /// <summary>
    /// Тип в цепочке — кабель.
    /// </summary>
    private const CableTypeEnum Kind = CableTypeEnum.Cable;

    /// <summary>
    /// Прокладывает кабельные линии по трассам графа.
    /// </summary>
    /// <param name="net">Граф.</param>
    /// <param name="lines">Кабельные линии.</param>
    /// <param name="paths">Пути на графе.</param>
    public static void Lay(IAcadNet net, ImmutableArray<CableLine> lines, CablePaths paths)
    {
        // Both arguments are dereferenced below; lines is a value array and is not checked here.
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(paths);

        // Earlier placements of this product and kind are removed first, so laying again replaces
        // cables instead of adding a second copy.
        foreach (IScsWireTraceSegment trace in Traces(net))
        {
            trace.Clear(Product, Kind);
        }

        foreach (CableLine line in lines)
        {
            // Lines whose cable is not a database cable are skipped entirely; none of their spans
            // get a placement.
            if (line.Cable is not IDbCable cable)
            {
                continue;
            }

            foreach (CableSpan span in line.Spans)
            {
                // A span with no computed path is left unlaid and raises no error.
                if (!paths.Paths.TryGetValue(span.Key, out BusSegmentItem? path))
                {
                    continue; // Путь не найден: пролёт остаётся без пути.
                }

                // The route's start point becomes the master of every placement on it; a start
                // point that is not a CAD object gives the default id.
                GlobalId master = (path.FromPoint as IAcadObject)?.AcId ?? default;
                foreach (ITraceSegment segment in path.Segments)
                {
                    // Segments not backed by a real trace segment of the route graph are passed
                    // over; the rest of the path is still laid.
                    if (segment.RealTrace is not IScsWireTraceSegment trace)
                    {
                        continue;
                    }

                    // Each span places one cable per segment, so a line with three spans over the
                    // same segment appends three entries there.
                    trace.AppendCable(new CableSettings
                    {
                        AppType = Product,
                        ConType = Kind,
                        SegId = segment.SegmentId,
                        MasterId = master,
                        OutId = default,
                        Cable = cable,
                        CableCount = 1
                    });
                }
            }
        }
    }

    /// <summary>
    /// Участки графа, занятые уложенными кабелями.
    /// </summary>
    /// <param name="net">Граф.</param>
    internal static IEnumerable<IScsWireTraceSegment> Holding(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);

        // Only cables tagged with this product and kind count, so cables from other products never
        // make a trace segment show up here.
        return Traces(net).Where(trace => trace.RouteCables.Any(IsLaid));
    }

    /// <summary>
    /// Участки графа.
    /// </summary>
    /// <param name="net">Граф.</param>
    private static IEnumerable<IScsWireTraceSegment> Traces(IAcadNet net) =>
        net.Nodes.OfType<IScsWireTraceSegment>();

    /// <summary>
    /// Является ли кабель уложенным кабелем.
    /// </summary>
    /// <param name="cable">Кабель.</param>
    private static bool IsLaid(ScsSegmentCable? cable) =>
        cable is not null
        && cable.AppType == Product
        && cable.ConnectionType == Kind;
}
