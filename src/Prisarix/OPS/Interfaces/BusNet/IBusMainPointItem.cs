/*
 * Marks the root bus point, which also exposes its bus segments.
 */
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.PathEstimation;

namespace Prisarix.OPS.Interfaces.BusNet;

public interface IBusMainPointItem : IBusPointItem
{
    IEnumerable<BusSegmentItem> BusSegments { get; }
}
