/*
 * Holds the flat list of zone areas that OpsZoneAreaModelBuilder produces.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.OPS.Module.FireProtectionZone;

public sealed record OpsZoneAreaModel(
    ConstantList<OpsZoneArea> Zones
);
