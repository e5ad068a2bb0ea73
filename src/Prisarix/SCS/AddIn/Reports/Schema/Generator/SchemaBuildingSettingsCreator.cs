/*
 * Factory that returns a new, empty SchemaBuildingSettings on every Create call.
 */
using Prisarix.SCS.Reports.SchemaReport;
using Prisarix.Studio.Solution;

namespace Prisarix.SCS.AddIn.Reports.Schema.Generator
{
	internal sealed class SchemaBuildingSettingsCreator : IObjectCreator
	{
		public object Create()
		{
			return new SchemaBuildingSettings();
		}
	}
}
