/*
 * Rejects a null territory specification, then updates it by running
 * OpsTerritorySpecificationUpdateCommand through ReportUpdater.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Reports.Specification;

[Component]
public sealed class OpsTerritorySpecificationUpdater : ITerritorySpecificationUpdater
{
    /// <inheritdoc />
    public void UpdateSpecification(TerritorySpecification spec)
    {
        Guard.ThrowIf.Argument.IsNull(spec);

        ReportUpdater.UpdateReport<TerritorySpecification, OpsTerritorySpecificationUpdateCommand>(spec);
    }
}
