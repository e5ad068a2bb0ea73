/*
 * Declares one step that turns an IAcadNet into an OpsZoneAreaModel for fire protection zone
 * areas.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Module;
using Prisarix.OPS.OpsContours;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Module.FireProtectionZone;

public interface IOpsZoneAreaModelBuilder
{
    OpsZoneAreaModel Build(IAcadNet net);
}
