/*
 * Collects canal segments and their mounts, with lengths in metres, and then returns the resulting
 * groups through GetCanalGroups.
 */
using System.Collections.Generic;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.Specification;

public interface ICanalGroup
{
    void AddCanalSegment(IScsCanal canal, GroomingSpaceItem spaceItem, double segLenInM);
    void AddCanalSegmentMounts(IScsCanal canal, double segLenInM);
    IEnumerable<ICanalGroupData> GetCanalGroups();
}
