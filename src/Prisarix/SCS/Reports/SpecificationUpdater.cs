/*
 * Implementation of ISpecificationUpdater, marked as a component, that refreshes a specification
 * by passing it to ReportUpdater with ScsEquipmentUpdateCommand.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.SCS.AddIn.Reports.Specification;
using Prisarix.Utils;

namespace Prisarix.SCS.Reports
{
  [Component]
  public sealed class SpecificationUpdater : ISpecificationUpdater
  {
    public void UpdateSpecification(Specification spec)
    {
      ReportUpdater.UpdateReport<Specification, ScsEquipmentUpdateCommand>(spec);
    }
  }
}
