/*
 * Builds the bill-of-materials entries for one gutter of a tray-canal system: the gutter itself,
 * its utility units, an optional cover, joints with their utilities and accessories, and
 * partitions. Quantities derive from the canal group's total length for the gutter's label,
 * rounded up to whole meters or whole segments depending on each complect type. The public method
 * returns an empty list when the gutter, its fittings or that length is missing or not positive.
 * It returns after the gutter's own utilities when no configuration exists. Partition entries come
 * from a private helper fed with the group's separate partition length.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Model.BoM;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.SCS.DbObjects;
using System;
using System.Collections.Generic;

namespace Prisarix.SCS;

public static class DbGcSystemGutterBoM
{
    [NotNull]
    public static List<IDbSpecificationObject> ChildDbObjects(
        [NotNull]IAcadNet net,
        [NotNull]DbGcSystemPlain dbGcSystemPlain,
        [NotNull]DbGcSystemGutter dbGcSystemGutter,
        [NotNull]ICanalGroupData canalGroup,
        [NotNull]string gutterId)
    {
        ThrowIf.Argument.IsNull(gutterId, nameof(gutterId));
        ThrowIf.Argument.IsNull(canalGroup, nameof(canalGroup));
        ThrowIf.Argument.IsNull(dbGcSystemGutter, nameof(dbGcSystemGutter));
        ThrowIf.Argument.IsNull(dbGcSystemPlain, nameof(dbGcSystemPlain));
        ThrowIf.Argument.IsNull(net, nameof(net));

        var res = new List<IDbSpecificationObject>();
        var gutter = dbGcSystemGutter.Gutter;
        if (gutter == null)
        {
            return res;
        }
        var fittings = dbGcSystemGutter.GutterFittings;
        if (fittings == null)
        {
            return res;
        }
        var totalLength = canalGroup.GetTotalLength(dbGcSystemGutter.Label);

        if (totalLength <= 0)
        {
            return res;
        }

        var gutterBoM = new SpecGutterCanalRefToDb(net)
        {
            DbId = gutter.DbId,
            SpecCount = totalLength
        };

        // When up and down heights are equal within epsilon, the plain's level height is added to
        // both; otherwise the group's heights are passed through unchanged.
        if (canalGroup.UpHeightInMm.EqualsWithEpsilon(canalGroup.DownHeightInMm))
        {
            gutterBoM.UpHeightInMm = canalGroup.UpHeightInMm + dbGcSystemPlain.LevelHeight;
            gutterBoM.DownHeightInMm = canalGroup.DownHeightInMm + dbGcSystemPlain.LevelHeight;
        }
        else
        {
            gutterBoM.UpHeightInMm = canalGroup.UpHeightInMm;
            gutterBoM.DownHeightInMm = canalGroup.DownHeightInMm;
        }

        // The group id and gutterId are joined by a hyphen, so group "G1" with gutter "7" gives
        // "G1-7".
        gutterBoM.SpecificationId = canalGroup.GroupId + "-" + gutterId;
        res.Add(gutterBoM);

        // Meter rounds the total length up to whole meters, while SegLength counts segments
        // rounded up (7.2 with SegLength 3 gives ceil(2.4) = 3). Any other complect type, or a
        // non-positive SegLength, leaves 0, so no utilities are added.
        var length = 0d;
        if (dbGcSystemGutter.ComplectType == DbGcStrightSegmentComplectType.Meter )
        {
            length = Math.Ceiling(totalLength);
        }

        if (dbGcSystemGutter.ComplectType == DbGcStrightSegmentComplectType.SegLength 
            && gutter.SegLength > 0)
        {
            length = Math.Ceiling(totalLength / gutter.SegLength); 
        }

        if (length > 0)
        {
            res.AddRange(DbUtilityUnit.GetUtilities(dbGcSystemGutter, length));
        }

        var config = dbGcSystemGutter.Configuration;
        if (config == null)
        {
            return res;
        }

        // This applies the same rounding rule, but it is driven by the configuration segment's
        // complect type while still dividing by the gutter's SegLength.
        var gutterLength = 0d;
        if (config.GutterSegment.ComplectType == DbGcStrightSegmentComplectType.Meter)
        {
            gutterLength = Math.Ceiling(totalLength);
        }

        if (config.GutterSegment.ComplectType == DbGcStrightSegmentComplectType.SegLength
            && gutter.SegLength > 0)
        {
            gutterLength = Math.Ceiling(totalLength / gutter.SegLength);
        }

        if (gutterLength > 0)
        {
            res.AddRange(DbUtilityUnit.GetUtilities(config.GutterSegment, gutterLength));
        }

        // A separate cover is listed only for an uncovered gutter whose fittings define one. Its
        // count is the unrounded total length.
        if (gutter.IsCovered == false
            && fittings.DbCover != null)
        {
            var bom1 = new ScsGutterCover(net)
            {
                DbId = fittings.DbCover.DbId,
                SpecCount = totalLength
            };
            res.Add(bom1);
        }

        if (gutter.SegLength > 0
            && DbGcSystemGutter.AutomaticallyCalculateJoint)
        {
            // There is one joint fewer than segments: 7.2 with SegLength 3 gives 3 segments and 2
            // joints. The decrement is guarded so the count cannot drop below zero.
            var jointCount = (int)Math.Ceiling(totalLength / gutter.SegLength);

            if (jointCount > 0)
            {
                jointCount--;
            }

            // The joint fitting itself needs both a fitting and config.Joint.IsUse. The joint
            // utilities and accessories below are added whenever this block runs.
            if (fittings.DbJoint != null
                && config.Joint.IsUse)
            {
                var bom = new ScsGcFitting(net)
                {
                    FittingType = ScsGutterFittingTypeEnum.Join,
                    DbId = fittings.DbJoint.DbId,
                    SpecCount = jointCount
                };
                res.Add(bom);
            }

            res.AddRange(DbUtilityUnit.GetUtilities(config.Joint, jointCount));
            res.AddRange(GcMsAccesoryWrp.GetAccesssories(net, fittings.DbJointAcessories, jointCount));
        }

        // Partitions are counted from their own length for the label, not from the gutter's total
        // length.
        var partitionLength = canalGroup.GetTotalPartitionLength(dbGcSystemGutter.Label);
        if (partitionLength > 0)
        {
            res.AddRange(GetGutterPartitionChildDbObjects(net, dbGcSystemGutter, partitionLength));
        }
        return res;
    }
    /// <summary>
    /// Lists the partition fitting with the raw length, then its configured utilities. It returns
    /// an empty list when the fittings have no partition.
    /// </summary>
    [NotNull]
    private static IReadOnlyList<IDbSpecificationObject> GetGutterPartitionChildDbObjects([NotNull] IAcadNet net, [NotNull] DbGcSystemGutter gutter, double length)
    {
        var res = new List<IDbSpecificationObject>();
        var partition = gutter.GutterFittings?.DbGutterPartition;
        var config = gutter.Configuration?.GutterPartition;
        if (partition == null)
        {
            return new List<IDbSpecificationObject>();
        }

        var bom = new ScsGutterPartition(net)
        {
            DbId = partition.DbId,
            SpecCount = length
        };
        res.Add(bom);

        // This defaults to the raw length, so a configuration with another complect type or a
        // non-positive PartitionLength passes the unrounded length to the utilities. With 4.3,
        // Meter gives 5, and SegLength with PartitionLength 2 gives ceil(2.15) = 3.
        var partitionLength = length;
        // Without a partition configuration, only the partition item itself is returned.
        if (config != null)
        {
            if (config.ComplectType == DbGcStrightSegmentComplectType.Meter)
            {
                partitionLength = Math.Ceiling(length);
            }

            if (config.ComplectType == DbGcStrightSegmentComplectType.SegLength
                && partition.PartitionLength > 0)
            {
                partitionLength = Math.Ceiling(length/ partition.PartitionLength);
            }

            res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.GutterPartition, partitionLength));
        }

        return res;
    }
}
