/*
 * A connector model that also carries a settable local resistance coefficient, so collectors can
 * be handled by code that works on ILocalResistanceObject.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Platform.Platform;

namespace Prisarix.Heating.Nets;

internal sealed class CollectorModel : ConnectorModel, Prisarix.Piping.Common.Ifaces.ILocalResistanceObject
{
    public CollectorModel(GlobalId owner, IBuildingModelObjectViewCreator viewCreator) : base(owner, viewCreator)
    {
    }

    public double LocalResistanceCoefficient { get; set; }
}
