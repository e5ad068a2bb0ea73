/*
 * Defines one row of the fire zone table. Its class and property attributes are the same types
 * that CreateSchema registers as table and field attributes, and their Text values name localized
 * captions.
 */
using Prisarix.OPS.Localization;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.OPS.AddIn.Localization;


namespace Prisarix.OPS.AddIn.Reports.NotifierFireZoneReport
{

	[OpsNotifierFireZoneTableAttribute(Text = OpsAddinLocalizationDictionary.ЗаписьТаблицыЗПЗ_СОУЭ_)]
	public sealed class OpsNotifierFireZoneTableRecord
	{
		/// <summary>
		/// Properties are plain strings with no defaults, so an unset column stays null.
		/// </summary>
		[OpsNotifierFireZoneTableFieldAttribute(Text = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.НомерЗоныВОПС)]
		public string LevelNumber { get; set; }

		[OpsNotifierFireZoneTableFieldAttribute(Text = OpsAddinLocalizationDictionary.НомераПомещений)]
		public string Rooms { get; set; }

		[OpsNotifierFireZoneTableFieldAttribute(Text = OpsAddinLocalizationDictionary.НаименованияПомещений)]
		public string RoomsNames { get; set; }

		[OpsNotifierFireZoneTableFieldAttribute(Text = ObjectLibOpsLocalizationDictionary.ЗВОПС)]
		public string FireZone { get; set; }

		[OpsNotifierFireZoneTableFieldAttribute(Text = OpsAddinLocalizationDictionary.ТипыИзвещателей)]
		public string Annunciator { get; set; }

		/// <summary>
		/// Kept as a string like every other column, not as a number.
		/// </summary>
		[OpsNotifierFireZoneTableFieldAttribute(Text = OpsAddinLocalizationDictionary.Кол_воОповещателей)]
		public string AnnunciatorCount { get; set; }

		[OpsNotifierFireZoneTableFieldAttribute(Text = OpsAddinLocalizationDictionary.НомераОповещателей)]
		public string DeviceNumbers { get; set; }
	}
}
