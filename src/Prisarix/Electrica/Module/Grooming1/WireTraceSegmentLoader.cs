/*
 * Builds the list of all wire trace segments in the drawing, with their cable distribution and
 * volumes recalculated. The constructor creates one net and resets grooming state. Each
 * GetTraceSegments call reloads that net with segment types only. For each segment it then runs
 * grooming, rebuilds the canal volumes and places the cable groups.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica.Module.Grooming1;

/// <inheritdoc />
[Component]
public sealed class WireTraceSegmentLoader : IWireTraceSegmentLoader
{
    private readonly IAcadNet _acadNet;
    private readonly IUgoTypes _ugoTypes;
    private readonly IWireTraceVolumesService _wireTraceVolumesService;

    /// <param name="wireTraceVolumesService">Cервис заполнения томов участков путей для кабелей</param>
    public WireTraceSegmentLoader(IAcadNetFactory acadNetFactory, IUgoTypes ugoTypes,
        [NotNull] IWireTraceVolumesService wireTraceVolumesService)
    {
        Guard.ThrowIf.Argument.IsNull(wireTraceVolumesService);
        Guard.ThrowIf.Argument.IsNull(acadNetFactory);
        Guard.ThrowIf.Argument.IsNull(ugoTypes);
        // There is one net per loader instance, and every GetTraceSegments call loads into this
        // same net.
        _acadNet = acadNetFactory.NewNet();
        _ugoTypes = ugoTypes;
        _wireTraceVolumesService = wireTraceVolumesService;
        WireGroomer.ResetGrooming();
    }

    /// <summary>
    /// Загружает и при необходимости считает распределение по системам прокладки для всех участков путей.
    /// И заполняет объемы.
    /// </summary>
    public List<IScsWireTraceSegment> GetTraceSegments()
    {
        _acadNet.Load(TypeFilter);
        var scsWireTraceSegments = _acadNet.GetNodes<IScsWireTraceSegment>();
        return LoadVolumes(scsWireTraceSegments);
    }

    /// <summary>
    /// Load filter: subtypes of IScsWireTraceSegment also pass, and an id that maps to no type
    /// yields false because IsAssignableFrom returns false for null.
    /// </summary>
    private bool TypeFilter(int typeId)
    {
        var type = _ugoTypes.GetTypeById(typeId);
        return typeof(IScsWireTraceSegment).IsAssignableFrom(type);
    }

    /// <summary>
    /// Располагает кабели для каждого участка пути (объемы кабелей, повороты и пр для отрисовки кабелей)
    /// </summary>
    /// <param name="scsWireTraceSegments">участки пути</param>
    private List<IScsWireTraceSegment> LoadVolumes(IReadOnlyList<IScsWireTraceSegment> scsWireTraceSegments)
    {
        var traceSegments = new List<IScsWireTraceSegment>();
        foreach (var scsWireTraceSegment in scsWireTraceSegments)
        {
            Guard.ThrowIf.Variable.IsNull(scsWireTraceSegment);
            var allocationGroomingCables = scsWireTraceSegment.DoGrooming();
            // Volumes are cleared before they are added again, so repeated calls do not stack old
            // volumes on the segment.
            scsWireTraceSegment.CanalVolumes.Clear();
            _wireTraceVolumesService.AddCanalVolumesTraceSegment(allocationGroomingCables, scsWireTraceSegment);
            var groomingCableGroups = scsWireTraceSegment.GetGroomingCableGroups();
            // Cable groups are placed only after the volumes exist, using the allocation returned
            // by DoGrooming together with the segment's attachment list.
            allocationGroomingCables.AddCablesAndFinalize(
                groomingCableGroups,
                scsWireTraceSegment.CableVolumeAttachment,
                scsWireTraceSegment
            );

            traceSegments.Add(scsWireTraceSegment);
        }

        return traceSegments;
    }
}
