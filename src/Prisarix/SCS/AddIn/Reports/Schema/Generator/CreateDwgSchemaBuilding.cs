/*
 * Command that, when run, asks the active SchemaBuildingSettings object to draw its model;
 * SchemaBuildingSettingsCmd decides availability and finds the target.
 */
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Platform.Licensing;
using Prisarix.SCS.Reports.SchemaReport;

namespace Prisarix.SCS.AddIn.Reports.Schema.Generator
{
	[FullLicenseCommand]
	internal sealed class CreateDwgSchemaBuilding : SchemaBuildingSettingsCmd
	{
		public CreateDwgSchemaBuilding(ICaeApplication caeApplication)
			: base(caeApplication)
		{
		}

		public override void Do()
		{
			SchemaReport.DrawModel();
		}
	}
}
