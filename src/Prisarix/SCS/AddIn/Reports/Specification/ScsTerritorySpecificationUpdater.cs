/*
 * Component that rejects a null specification and passes it to ReportUpdater, with
 * ScsTerritoryEquipmentUpdateCommand named as the command that does the update.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.SCS.AddIn.Reports.Specification
{
	[Component]
	public sealed class ScsTerritorySpecificationUpdater : ITerritorySpecificationUpdater
	{
		public void UpdateSpecification(TerritorySpecification spec)
		{
			Guard.ThrowIf.Argument.IsNull(spec, nameof (spec));

			ReportUpdater.UpdateReport<TerritorySpecification, ScsTerritoryEquipmentUpdateCommand>(spec);
		}
	}
}
