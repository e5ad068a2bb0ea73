/*
 * A component that updates an ordinary specification through ReportUpdater with
 * ElEquipmentUpdateCommand; unlike the territory updater, it makes no null check of its own.
 */
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.Reports.Specification
{
    [Component]
    public sealed class SpecificationUpdater : ISpecificationUpdater
    {
        public void UpdateSpecification([NotNull] Prisarix.CAE.Specification spec)
        {
            ReportUpdater.UpdateReport<Prisarix.CAE.Specification, ElEquipmentUpdateCommand>(spec);
        }
    }
}
