/*
 * Lays out the cables of one wire-trace segment in a canal for grooming. DoGrooming picks a canal,
 * builds a GroomingItem with a filler chosen by application type and syncs it with the segment's
 * canal volumes. It then adds the cable groups from GetGroomingCableGroups and keeps the result in
 * GroomingItem. Cables come either from one segment index or from the sub-segment whose cables
 * have the largest summed diameter, and only those of the current application type are used. A
 * static resolver shared by all instances buckets the cables into named groups; without it every
 * cable goes to "DEFAULT".
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Utils;

namespace Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;

public sealed class WireGroomer
{
    private readonly IScsWireTraceSegment _traceSegment;
    /// <summary>
    /// This is static, so one resolver affects every WireGroomer. It is set only through
    /// SetGroomingGroupResolver, and while it is null no group sorting happens.
    /// </summary>
    private static IGroomingGroupResolver _resolver;
    private ScsCableVolumeAttachment _cableVolumeAttachment = new ScsCableVolumeAttachment();

    public WireGroomer(IScsWireTraceSegment traceSegment)
    {
        _ = Guard.ThrowIf.Argument.IsNull(traceSegment);
        _traceSegment = traceSegment;
    }

    #region Properties (2)

    public ScsCableVolumeAttachment CableVolumeAttachment { get => _cableVolumeAttachment; set { _ = Guard.ThrowIf.Argument.IsNull(value); _cableVolumeAttachment = value; } }

    public GroomingItem GroomingItem { get; private set; }

    #endregion Properties
    #region Public Methods (3)

    public GroomingItem DoGrooming(GroomingParameters parameters)
    {
        _ = Guard.ThrowIf.Argument.IsNull(parameters);

        // On this early return GroomingItem is left as it was, so a result from an earlier call
        // survives.
        if (!TryGetCanal(parameters, out IScsCanal canal))
        {
            return null;
        }

        GroomingItem groomingItem = new GroomingItem(canal, new GroomingSpaceItemFactory(), GetGroomingFilter());
        groomingItem.SyncronizeVolumes(_traceSegment.CanalVolumes);
        List<GroomingCableGroup> groomingCableGroups = GetGroomingCableGroups(parameters);

        groomingItem.AddCablesAndFinalize(groomingCableGroups, CableVolumeAttachment, _traceSegment);

        return (GroomingItem = groomingItem);
    }

    public List<GroomingCableGroup> GetGroomingCableGroups(GroomingParameters parameters)
    {
        _ = Guard.ThrowIf.Argument.IsNull(parameters);

        // This runs on every call, including the call from DoGrooming, before any cables are
        // selected.
        CableVolumeAttachment.AttachCables(_traceSegment.RouteCables);
        IReadOnlyList<ScsSegmentCable> allCables = parameters.GroomingByMaxFillSegment ?
             GetMaxFillSegment() :
             _traceSegment.GetAllSegmentCables(parameters.SegmentIndex);
        List<GroomingCableGroup> groups = GetGroomingCableGroups(allCables);

        foreach (GroomingCableGroup cableGroup in groups)
        {
            cableGroup.Sort();
        }
        // Groups are sorted only after the cables inside each group have been sorted.
        _resolver?.SortGroups(groups);

        return groups;
    }
    public static void SetGroomingGroupResolver(IGroomingGroupResolver resolver)
    {
        _ = Guard.ThrowIf.Argument.IsNull(resolver);
        _resolver = resolver;
    }
    public static void ResetGrooming() => _resolver?.Reset();
    #endregion Public Methods
    #region Private Methods (5)

    private List<GroomingCableGroup> GetGroomingCableGroups(IReadOnlyList<ScsSegmentCable> allCables)
    {
        List<GroomingCableGroup> groups = [];

        foreach (ScsSegmentCable cable in allCables)
        {
            // Cables of another application type are skipped and their PueCableGroup is left
            // untouched.
            if (ApplicationInformation.ApplicationType != cable.AppType)
            {
                continue;
            }

            string groupName = ResolveCableGroup(cable);
            cable.PueCableGroup = groupName;
            GroomingCableGroup group = ResolveCableGroup(groupName, groups);
            group.Cables.Add(cable);
        }

        return groups;
    }
    /// <summary>
    /// Sums Db.Diameter per SegId, where a cable without Db still registers its segment with 0. It
    /// then drops the ids of zero-length child segments and returns the id with the largest sum, or
    /// -1 if none remain. For example, sums {1: 12, 2: 20} with segment 2 of zero length give 1.
    /// </summary>
    private int GetMaxFillSegmentIndex()
    {
        Dictionary<int, double> segmentDiameterDict = [];

        foreach (ScsSegmentCable cable in _traceSegment.RouteCables)
        {
            segmentDiameterDict.TryAdd(cable.SegId, 0);

            if (cable.Db != null)
            {
                segmentDiameterDict[cable.SegId] += cable.Db.Diameter;
            }
        }

        if (segmentDiameterDict.IsEmpty())
        {
            return -1;
        }

        foreach (ITraceSegment segment in ((IAcadObject)_traceSegment).GetChildrenRecursively<ITraceSegment>())
        {
            if (segment.SegmentLength.IsZero())
            {
                _ = segmentDiameterDict.Remove(segment.SegmentId);
            }
        }

        if (segmentDiameterDict.IsEmpty())
        {
            return -1;
        }

        return segmentDiameterDict.MaxBy(t => t.Value).Key;
    }
    private bool TryGetCanal(GroomingParameters parameters, [MaybeNullWhen(false)] out IScsCanal canal)
    {
        // Non-vertical segments always groom in their own canal.
        if (_traceSegment is not IScsVerticalWireTraceSegment vert)
        {
            canal = _traceSegment.Canal;
            return canal != null;
        }

        if (!parameters.GroomingByMaxFillSegment)
        {
            canal = _traceSegment.Canal;
            return canal != null;
        }

        int segmentIndex = GetMaxFillSegmentIndex();

        ScsVerticalStructSegment seg = ((IAcadObject)vert).GetChildrenRecursively<ScsVerticalStructSegment>().FirstOrDefault(s => s.SegmentId == segmentIndex);

        // If no vertical child has the chosen id, the segment's own canal is used.
        if (seg == null)
        {
            canal = _traceSegment.Canal;
            return canal != null;
        }


        canal = seg.GetSelfCanalOrCopyFromParent();
        return canal != null;
    }
    private IReadOnlyList<ScsSegmentCable> GetMaxFillSegment()
    {
        int key = GetMaxFillSegmentIndex();

        // -1 means no segment with cables and non-zero length was found, so cables from every
        // segment are used.
        if (key == -1)
        {
            return _traceSegment.GetAllSegmentCables();
        }

        List<ScsSegmentCable> result = [];

        foreach (ScsSegmentCable cable in _traceSegment.RouteCables)
        {
            // Every route cable gets the net on this path, not just the selected cables, while the
            // -1 path sets none.
            cable.SetNet(_traceSegment.Net);

            if (cable.SegId == key)
            {
                result.Add(cable);
            }
        }

        return result;
    }

    private string ResolveCableGroup(ScsSegmentCable cable)
    {
        if (_resolver == null)
        {
            return "DEFAULT";
        }

        return _resolver.ResolveCableGroup(_traceSegment.Net, cable);
    }
    private GroomingCableGroup ResolveCableGroup(string name, ICollection<GroomingCableGroup> groups)
    {
        // The first group with that name is returned. New groups are appended, so groups keep the
        // order in which their names first appear.
        foreach (GroomingCableGroup group in groups.Where(group => group.GroupName == name))
        {
            _ = Guard.ThrowIf.Variable.IsNull(group);
            return group;
        }

        GroomingCableGroup result = new GroomingCableGroup { GroupName = name };
        groups.Add(result);

        return result;
    }

    private static IGroomingItemFiller GetGroomingFilter()
    {
        IGroomingItemFiller result;

        // Electronic and Optic get their own fillers, and every other application type uses the
        // SCS filler.
        switch (ApplicationInformation.ApplicationType)
        {
            case ApplicationTypeEnum.Electronic:
                result = new ElGroomingItem();
                break;
            case ApplicationTypeEnum.Optic:
                result = new OpsGroomingItem();
                break;
            default:
                result = new ScsGroomingItem();
                break;
        }

        return result;
    }
    #endregion Private Methods
}
