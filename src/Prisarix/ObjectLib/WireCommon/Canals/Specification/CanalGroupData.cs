/*
 * Accumulates data for one canal group: the canal segments that fall into non-empty grooming
 * spaces, and a running count of mounts. Segments are stored as CanalGroupSpaceData entries. Total
 * length, partition length and per-cable length are summed from that list on each call, and each
 * can be narrowed to one space label. The group id is the id given to the constructor with "C-" in
 * front of it.
 */
using System.Collections.Generic;
using System.Linq;
using Guard;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.Specification;

internal sealed class CanalGroupData : ICanalGroupData
{
    /// <summary>
    /// Сегменты лотка, попадающие в некоторую ячейку перфорации
    /// </summary>
    private readonly List<CanalGroupSpaceData> _canalSpaceSegments = new();

    #region Constructors

    public CanalGroupData(double upHeightInMm, double downHeightInMm, string groupId)
    {
        ThrowIf.Argument.IsNull(groupId, nameof(groupId));
        UpHeightInMm = upHeightInMm;
        DownHeightInMm = downHeightInMm;
        GroupId = "C-" + groupId;
    }

    #endregion

    /// <summary>
    /// Segments with zero or negative length, and segments in EMPTY spaces, are dropped. Every
    /// stored entry therefore has a positive length and a non-empty space type.
    /// </summary>
    internal void AddCanalSegment(IScsCanal canal, GroomingSpaceItem spaceItem, double segLenInM)
    {
        if (segLenInM <= 0)
            return;

        if (spaceItem.SpaceType == GroomingSpaceTypeEnum.EMPTY)
        {
            return;
        }

        _canalSpaceSegments.Add(new CanalGroupSpaceData(canal, spaceItem, segLenInM));
    }

    internal void AddCanalMounts(double segLenInM, IScsCanal canal)
    {
        ThrowIf.Argument.IsNull(canal,nameof(canal));

        if (segLenInM <= 0)
            return;

        // Each call adds ceiling(length / MountFreq) + 1. For example, a 2.5 m segment with
        // MountFreq 1 adds 3 + 1 = 4. A zero or negative frequency adds nothing.
        if (canal.MountFreq > 0)
            MountCount += System.Math.Ceiling(segLenInM / canal.MountFreq) + 1;
    }

    /// <summary>
    /// A null or empty label sums every stored entry; any other label sums only the entries whose
    /// space label matches it exactly.
    /// </summary>
    public double GetTotalLength(string spaceLabel = null)
    {
        if (string.IsNullOrEmpty(spaceLabel))
            return _canalSpaceSegments.Sum(segment => segment.SegLenInM);

        return _canalSpaceSegments
            .Where(segment => segment.SpaceItem.SpaceLabel == spaceLabel)
            .Sum(segment => segment.SegLenInM);
    }

    /// <summary>
    /// Возвращает длину перегородки в ячейке лотка. Длина = длина сегмента * кол-во перегородок.
    /// </summary>
    public double GetTotalPartitionLength(string spaceLabel = null)
    {
        if (string.IsNullOrEmpty(spaceLabel))
            return _canalSpaceSegments.Sum(GetPartitionSpaceLength);

        return _canalSpaceSegments
            .Where(segment => segment.SpaceItem.SpaceLabel == spaceLabel)
            .Sum(GetPartitionSpaceLength);
    }

    /// <summary>
    /// The partition count is one less than the number of volumes in the space, and never below
    /// zero. Three volumes over 2 m give 2 × 2 = 4, and an empty volume list gives 0.
    /// </summary>
    private static double GetPartitionSpaceLength(CanalGroupSpaceData segment)
    {
        int partitionsCount = segment.SpaceItem.Volumes.Count - 1;
        if (partitionsCount < 0) partitionsCount = 0;
        return segment.SegLenInM * partitionsCount;
    }

    public double MountCount { get; private set; }

    public double UpHeightInMm { get; }

    public double DownHeightInMm { get; }

    public string GroupId { get; }

    /// <summary>
    /// Returns the total cable length keyed by the cable's DbId, counting only the cables that the
    /// predicate accepts for a given entry. Each accepted cable adds the entry length times its
    /// cable count, so 1.5 m with 4 cables adds 6, and the same id accumulates across entries.
    /// </summary>
    public IReadOnlyDictionary<int, double> GetWires(
        System.Func<ScsSegmentCable, CanalGroupSpaceData, bool> isSupportCable)
    {
        ThrowIf.Argument.IsNull(isSupportCable,nameof(isSupportCable));

        var wires = new Dictionary<int, double>();

        //Группа длин кабелей
        foreach (var canalSegment in _canalSpaceSegments)
        {
            ThrowIf.Variable.IsNull(canalSegment,nameof(canalSegment));
            // Every stored canal must have an IScsWireTraceSegment as its parent, otherwise the
            // guard below rejects it.
            var wireTraceSegment = canalSegment.Canal.ParentObject as IScsWireTraceSegment;
            ThrowIf.Variable.IsNull(wireTraceSegment, nameof(wireTraceSegment));
            foreach (var cable in canalSegment.SpaceItem.GetSpaceCables())
            {
                ThrowIf.Variable.IsNull(cable,nameof(cable));

                if (!isSupportCable(cable.Cable, canalSegment))
                    continue;
                
                // длина кабельного канала умножается на кол-во кабелей
                // длина кабельного канала равна длине сегмента, т.к. канал не может разветвляться
                var length = canalSegment.SegLenInM * cable.CableCount;

                // TryAdd puts in a zero only the first time an id is seen, so the += below works
                // for both new and repeated ids.
                wires.TryAdd(cable.Cable.DbId, 0);
                wires[cable.Cable.DbId] += length;
            }
        }

        return wires;
    }
}
