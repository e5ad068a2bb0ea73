/*
 * Internal classification of a light report record by mode; unlike ElLightReportModes, it is not a
 * flags enum.
 */
#nullable disable
namespace Prisarix.Electrica.AddIn.Reports.LightReport;

internal enum ElLightReportRecordKind
{
	WorkingMode,
	EmergencyModeOnly,
	EmergencyModeUnderWorkingMode
}
