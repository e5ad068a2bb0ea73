using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.Studio;

namespace Prisarix.SCS;

/// <summary>
/// Interface IScsWireTraceSegment
/// </summary>
public interface IScsWireTraceSegment: IAcadObject
{
    /// <summary>
    /// Gets the Length
    /// </summary>
    double Length { get; }

    /// <summary>
    /// Gets the SegmentCables
    /// </summary>
    List<ScsSegmentCable> RouteCables { get; }

    /// <summary>
    /// Method reset
    /// </summary>
    /// <param name="appType">The appType <see cref="ApplicationTypeEnum"/></param>
    /// <param name="conType">The conType <see cref="CableTypeEnum"/></param>
    void Reset(ApplicationTypeEnum appType, CableTypeEnum conType);

    /// <summary>
    /// Method AppendCable
    /// </summary>
    /// <param name="cableSettings">The cableSettings<see cref="CableSettings"/></param>
    /// <returns><see cref="ScsSegmentCable"/></returns>
    ScsSegmentCable AppendCable(CableSettings cableSettings);

    /// <summary>
    /// Method AppendUserCable
    /// </summary>
    /// <param name="appType">The appType <see cref="ApplicationTypeEnum"/></param>
    /// <param name="conType">The conType <see cref="CableTypeEnum"/></param>
    /// <param name="masterId"> Входной порт</param>
    /// <param name="outId"> Выходной порт</param>
    void AppendUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId);

    /// <summary>
    /// Method GetUserCable
    /// </summary>
    /// <param name="appType">The appType <see cref="ApplicationTypeEnum"/></param>
    /// <param name="conType">The conType <see cref="CableTypeEnum"/></param>
    /// <param name="masterId"> Входной порт</param>
    /// <param name="outId"> Выходной порт</param>
    /// <returns><see cref="ScsCustomUserCable"/></returns>
    ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId);

    /// <summary>
    /// Method RemoveUserCable
    /// </summary>
    /// <param name="appType">The appType <see cref="ApplicationTypeEnum"/></param>
    /// <param name="conType">The conType <see cref="CableTypeEnum"/></param>
    /// <param name="masterId"> Входной порт</param>
    /// <param name="outId"> Выходной порт</param>
    void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId);

    /// <summary>
    /// Gets the GroomingItem
    /// </summary>
    GroomingItem GroomingItem { get; }

    /// <summary>
    /// This recomputes the cable arrangement and returns the result. The GroomingItem property
    /// above only reads it.
    /// </summary>
    GroomingItem DoGrooming();

    /// <summary>
    /// Method GetGroomingCableGroups
    /// </summary>
    List<GroomingCableGroup> GetGroomingCableGroups();

    /// <summary>
    /// Gets the Canal
    /// </summary>
    IScsCanal Canal { get; }

    /// <summary>
    /// Gets the CanalVolumes
    /// </summary>
    List<ScsCanalVolume> CanalVolumes { get; }

    /// <summary>
    /// Gets the CanalSpaces
    /// </summary>
    List<ScsCanalSpace> CanalSpaces { get; }

    /// <summary>
    /// Gets the CableVolumeAttachment
    /// </summary>
    ScsCableVolumeAttachment CableVolumeAttachment { get; }

    /// <summary>
    /// This returns a bool, unlike the filtered overload below, which returns nothing.
    /// </summary>
    bool Clear();

    /// <summary>
    /// This clears only the cables matching the given application and cable type.
    /// </summary>
    void Clear(ApplicationTypeEnum ops, CableTypeEnum control);

    /// <summary>
    /// This refreshes grooming in place, whereas DoGrooming also returns the new item.
    /// </summary>
    void UpdateGrooming();

    /// <summary>
    /// This returns a read-only view, so callers cannot add or remove cables through it. The list
    /// depends on the index and on whether cables are split into single cables.
    /// </summary>
    IReadOnlyList<ScsSegmentCable> GetAllSegmentCables(int index = 0, bool toSingleCables = true);
}
