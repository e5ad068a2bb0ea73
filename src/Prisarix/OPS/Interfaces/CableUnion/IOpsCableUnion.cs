/*
 * Describes a cable union between two OPS devices. It holds a list of united outs that callers
 * change one at a time, and a group type for the union.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Reflection;
using ObjectLibOpsLocalizationDictionary = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;

namespace Prisarix.OPS.Interfaces.CableUnion;
public interface IOpsCableUnion : ICableUnion
{
    IOpsDevice ThisDevice { get; }
    IOpsDevice OtherDevice { get; }

    CableUnionGroupType UnionType { get; }

    bool IsSupportOut(IAcadObject slotSocket);

    IReadOnlyList<IAcadObject> UnitedOuts { get; }

    void AddOutToUnion(IAcadObject outToUnite);

    void RemoveOutFromUnion(IAcadObject outToUnite);
}

/// <summary>
/// Only All and Manual carry localization keys here. Simple shares value 0 with All, so the two
/// cannot both be case labels in one switch.
/// </summary>
[Enum(
    CableUnionGroupType.All, ObjectLibOpsLocalizationDictionary.All,
    CableUnionGroupType.Manual, ObjectLibOpsLocalizationDictionary.Manual
    )]
public enum CableUnionGroupType
{
    All = 0,
    Manual = 1,

    // A simple union takes every out, as All does.
    Simple = All,
}
