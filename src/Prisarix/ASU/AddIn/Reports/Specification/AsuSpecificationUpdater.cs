/*
 * Specification updater that rejects a null specification and otherwise runs the shared report
 * updater with AsuSpecificationUpdateCmd on the given specification.
 */
using Prisarix.ASU.ProjectEditor;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Kit;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.Utils;
namespace Prisarix.ASU.AddIn.Reports.Specification;

[Component]
public sealed class AsuSpecificationUpdater : ISpecificationUpdater
{
    public void UpdateSpecification(CAE.Specification spec)
    {
        Guard.ThrowIf.Argument.IsNull(spec);
        ReportUpdater.UpdateReport<CAE.Specification, AsuSpecificationUpdateCmd>(spec);
    }
}
