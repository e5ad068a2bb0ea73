/*
 * Puts every canal segment into one CanalGroupData whose heights are both zero and whose id comes
 * from the canal given to the constructor. Segments and mounts from any canal are added to that
 * single group, and GetCanalGroups yields only that group.
 */
using System.Collections.Generic;
using Guard;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.Specification;

internal sealed class CanalNoHeightGroup : ICanalGroup
{
    private readonly CanalGroupData _canalGroupData;

    public CanalNoHeightGroup(IScsCanal canal)
    {
        ThrowIf.Argument.IsNull(canal, nameof(canal));
        _canalGroupData = new CanalGroupData(0, 0, canal.AcId.ToString());
    }

    public void AddCanalSegment(IScsCanal canal, GroomingSpaceItem spaceItem, double segLenInM)
    {
        ThrowIf.Argument.IsNull(spaceItem, nameof(spaceItem));
        ThrowIf.Argument.IsNull(canal,nameof(canal));
        _canalGroupData.AddCanalSegment(canal, spaceItem, segLenInM);
    }

    public void AddCanalSegmentMounts(IScsCanal canal, double segLenInM)
    {
        ThrowIf.Argument.IsNull(canal,nameof(canal));
        _canalGroupData.AddCanalMounts(segLenInM, canal);
    }

    public IEnumerable<ICanalGroupData> GetCanalGroups()
    {
        yield return _canalGroupData;
    }
}
