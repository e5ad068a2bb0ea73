/*
 * Page settings and template lookup for the ring hydraulic report. They match
 * HeatingDevicesHeatDocumentItem, except that templates resolve against the folder of
 * HeatingRingHydralicReport.ConfigPath.
 */
using Prisarix.CAE.Report;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;
using System.IO;

namespace Prisarix.Heating.AddIn.Report.Hydralic
{
	[ItemSerializable]
	internal class HeatingRingHydralicDocumentItem : CaeWordCadPatternDocumentItem
	{
		public HeatingRingHydralicDocumentItem()
		{
			PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
			PerStartPage = 26;
			PerNextPage = 28;
		}

		public override string GetDocTemplateFullPath(string fName)
		{
			// A null ConfigPath makes GetFullPath throw ArgumentNullException.
			var folder = Path.GetFullPath(Path.GetDirectoryName(GetConfigPath()));
			return PathCombiner.Combine(folder, fName);
		}

		protected virtual string GetConfigPath()
		{
			return HeatingRingHydralicReport.ConfigPath;
		}
	}
}
