/*
 * Updates a general specification by running OpsEquipmentUpdateCommand on it through
 * ReportUpdater.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Utils;
using Prisarix.WireCommon.Reports;

namespace Prisarix.OPS.AddIn.Reports.Specification;

[Component]
public sealed class SpecificationUpdater : ISpecificationUpdater
{
    /// <inheritdoc />
    public void UpdateSpecification(CAE.Specification spec) =>
        ReportUpdater.UpdateReport<CAE.Specification, OpsEquipmentUpdateCommand>(spec);
}
