/*
 * Sorts canal segments into groups by the height pair of the trace that owns each canal. One
 * CanalGroupData is created for each distinct pair the first time that pair is met. Segments and
 * mount counts are then forwarded to the group found for their canal.
 */
using System;
using System.Collections.Generic;
using Guard;
using Prisarix.Acad;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.Specification;

internal sealed class CanalHeightGroup : ICanalGroup
{
    public void AddCanalSegment(IScsCanal canal, GroomingSpaceItem spaceItem, double segLenInM)
    {
        ThrowIf.Argument.IsNull(spaceItem, nameof(spaceItem));
        ThrowIf.Argument.IsNull(canal,nameof(canal));
        GetCanalGroup(canal).AddCanalSegment(canal, spaceItem, segLenInM);
    }

    public void AddCanalSegmentMounts(IScsCanal canal, double segLenInM)
    {
        ThrowIf.Argument.IsNull(canal,nameof(canal));
        GetCanalGroup(canal).AddCanalMounts(segLenInM, canal);
    }

    public IEnumerable<ICanalGroupData> GetCanalGroups()
    {
        return _canalGroups.Values;
    }

    private readonly Dictionary<CanalHeightInfo, CanalGroupData> _canalGroups = new();

    private CanalGroupData GetCanalGroup(IScsCanal canal)
    {
        var node = canal.MainAcadNodeOwner;
        CanalHeightInfo heightInfo;
        // A vertical trace supplies its up and down heights. An SCS trace supplies its first and
        // last point heights as the up and down pair. Any other owner throws an ArgumentException
        // whose message is the owner's type name, or null when there is no owner.
        if (node is IAcadVerticalTrace verticalTrace)
        {
            heightInfo = new CanalHeightInfo(verticalTrace.UpHeight, verticalTrace.DownHeight);
        }
        // Тут нельзя использовать IWireTrace
        else if (node is IScsTrace trace)
        {
            heightInfo = new CanalHeightInfo(trace.FirstPointHeight, trace.LastPointHeight);
        }
        else
        {
            throw new ArgumentException(node?.GetType().Name);
        }

        // The group id comes from the first canal seen with this height pair. Later canals with
        // equal heights join that group without changing its id.
        if (!_canalGroups.TryGetValue(heightInfo, out var canalGroup))
        {
            canalGroup = new CanalGroupData(heightInfo.UpHeight, heightInfo.DownHeight, canal.AcId.ToString());
            _canalGroups.Add(heightInfo, canalGroup);
        }

        ThrowIf.Variable.IsNull(canalGroup, nameof(canalGroup));
        return canalGroup;
    }
}
