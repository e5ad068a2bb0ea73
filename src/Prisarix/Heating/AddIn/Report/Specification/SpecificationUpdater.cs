/*
 * Updates a specification by passing it to ReportUpdater, with SpecificationUpdateCommand as the
 * command type that performs the update.
 */
using Prisarix.CAE;
using Prisarix.Utils;
using Prisarix.CAE.Report._Common;
using Prisarix.WireCommon.Reports;

namespace Prisarix.Heating.AddIn.Report.Specification;

[Component]
public sealed class SpecificationUpdater : ISpecificationUpdater
{
	#region Methods
	public void UpdateSpecification(CAE.Specification spec)
	{
		ReportUpdater.UpdateReport<CAE.Specification, SpecificationUpdateCommand>(spec);
	}
	#endregion
}
