/*
 * Configuration for the light calculation report; ShownModes starts with working and emergency
 * modes combined.
 */
using Prisarix.CAE;
using Prisarix.Electrica.AddIn.Reports.LightReport;

namespace Prisarix.Electrica.Reports.LightReport
{
	public sealed class ElLightCalcReportConfigItem : Config
	{
		[Prisarix.Reflection.ColumnInfo(Name = "ShownModes")]
		public ElLightReportModes ShownModes { get; set; } = ElLightReportModes.WorkingMode | ElLightReportModes.EmergencyMode;
	}
}
