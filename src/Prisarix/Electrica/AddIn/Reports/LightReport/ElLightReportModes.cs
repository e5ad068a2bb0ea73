/*
 * Flags enum of light report modes whose bits combine, so both modes together give 3;
 * EnumAttribute maps each mode to its localized display text.
 */
using System;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica.AddIn.Reports.LightReport;

[Flags]
[EnumAttribute(ElLightReportModes.WorkingMode, ElectricaAddInLocalizationDictionary.WorkingMode,
	ElLightReportModes.EmergencyMode, ElectricaAddInLocalizationDictionary.АварийныйРежим)]
public enum ElLightReportModes
{
	WorkingMode   = 1,
	EmergencyMode = 2
}
