/*
 * Assigns cable markings to the feeder groups of a net. For each ElFider the schema group net is
 * built first. Every wire in it then gets a running index and a per-supply TE number, a marker key
 * chosen by the feeder's board distribution type, and its label copied onto the group cable
 * segments it passes through. The three public constants are the marker keys handed to the
 * markable service.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.MarkService;
using Prisarix.Et;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Utils;
using DbWireCanals = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.Electrica.Module;

[Component]
public sealed class ElCableMarkerService : IElCableMarkerService
{
    #region Public constants

    [NotNull]
    public const string SupplyId = "SUPPLY";

    [NotNull]
    public const string GroupId = "GROUP";

    [NotNull]
    public const string LtGroupId = "LT_GROUP";

    #endregion

    #region Fields

    private readonly ISchemaNetBuilder _schemaNetBuilderService;

    private readonly ICaeMarkableService _caeMarkableService;

    #endregion

    #region Constructors

    public ElCableMarkerService(
        ISchemaNetBuilder schemaNetBuilderService,
        ICaeMarkableService caeMarkableService)
    {
        _schemaNetBuilderService = schemaNetBuilderService;
        _caeMarkableService = caeMarkableService;
    }

    #endregion

    #region Implementation of IElCableMarkerService

    public void MarkPowerCables(
        IAcadNet net,
        DbWireCanals.ScsCanalTypeFlaggedEnum showCableSupports)
    {
        var groups = GetGroups(net);

        foreach (var fider in groups)
        {
            // Building the schema net has to come first, because the per-feeder marking returns
            // early when FiderSchemaNet is null.
            _schemaNetBuilderService.BuildSchemaGroupNet(fider);
            MarkPowerCables(fider, showCableSupports);
        }
    }

    public void MarkPowerCables(ElFider fider,
        DbWireCanals.ScsCanalTypeFlaggedEnum showCableSupports)
    {
        // The running index starts at 1 and advances once per wire in list order, whatever the
        // wire's supply.
        var i = 1;

        if (fider.FiderSchemaNet == null) return;

        SetTeNumber(fider);

        foreach (var wire in fider.FiderSchemaNet.Wires)
        {
            wire.DoMarking(i, showCableSupports);
            MarkSchemaWire(wire, fider.BoardDistributionType);
            MarkWireNodes(wire);

            i++;
        }
    }

    /// <summary>
    /// Numbers wires per supply object in wire order; for supplies A, A, B, A the TE numbers come
    /// out as 1, 2, 1, 3, since a first sighting starts the counter at 0 and the pre-increment
    /// stores 1.
    /// </summary>
    private static void SetTeNumber(ElFider fider)
    {
        var dict = new Dictionary<string, int>();

        if (fider.FiderSchemaNet == null) return;
        foreach (var wire in fider.FiderSchemaNet.Wires)
        {
            if (!dict.TryGetValue(wire.SupplyObject, out var i)) dict[wire.SupplyObject] = 0;
            dict[wire.SupplyObject] = ++i;
            wire.TeNumber = i;
        }
    }

    public void MarkSchemaWire(SchemaWire wire, BoardDistributionType distributionType)
    {
        switch (distributionType)
        {
            case BoardDistributionType.All:
                _caeMarkableService.MarkObject(wire, GroupId);
                return;

            case BoardDistributionType.Lt3P0NAnd1P:
            case BoardDistributionType.Lt3P0N:
                _caeMarkableService.MarkObject(wire, LtGroupId);
                return;


            case BoardDistributionType.Rz:
                _caeMarkableService.MarkObject(wire, SupplyId);
                return;

            default:
                // An unlisted distribution type throws, which also stops marking the remaining
                // wires of that feeder.
                throw new ArgumentOutOfRangeException();
        }
    }

    public void MarkWireNodes(SchemaWire wire)
    {
        foreach (var item in wire.WireNodes)
        {
            // Nodes that are not group cables, have no segment cable, or already carry the wire's
            // label are skipped, so their trace is not modified.
            if (item is not IElGroupCable groupCable || groupCable.SegmentCable == null
                                                     || groupCable.SegmentCable.Marking == wire.Label) continue;

            if (groupCable.SegmentCable.IsDoMarking)
                groupCable.SegmentCable.Marking = wire.Label;

            // The trace is modified even when IsDoMarking is false and the marking was left
            // unchanged.
            groupCable.TraceSegment.RealTrace?.Modify();
        }
    }

    #endregion

    private IReadOnlyList<ElFider> GetGroups(IAcadNet net) => net.GetNodes<ElFider>();
}
