/*
 * A read-only view of one canal group: total and partition lengths, optionally per space label,
 * the mount count, and the up and down heights in millimetres.
 */
using System;
using System.Collections.Generic;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.Specification;

public interface ICanalGroupData
{
    double GetTotalLength(string spaceLabel = null);
    double GetTotalPartitionLength(string spaceLabel = null);
    double MountCount { get; }
    double UpHeightInMm { get; }
    double DownHeightInMm { get; }
    string GroupId { get; }
    /// <summary>
    /// The caller's predicate decides, for each cable and space, whether that cable counts, and the
    /// result maps int keys to doubles.
    /// </summary>
    IReadOnlyDictionary<int, double> GetWires(Func<ScsSegmentCable, CanalGroupSpaceData, bool> isSupportCable);
}
