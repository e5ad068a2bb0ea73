/*
 * Sets the page layout for the fire zone table and resolves templates from the folder that holds
 * OpsNotifierFireZoneReport.ConfigPath.
 */
using Prisarix.CAE.Report;
using Prisarix.Studio.Reflection;
using System.IO;
using static Prisarix.OS;


namespace Prisarix.OPS.AddIn.Reports.NotifierFireZoneReport
{
	[ItemSerializable]
	public sealed class OpsNotifierFireZoneTableDocumentItem : CaeWordCadPatternDocumentItem
	{
		public OpsNotifierFireZoneTableDocumentItem()
		{
			PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
			PerStartPage = 26;
			PerNextPage = 28;
		}

		public override string GetDocTemplateFullPath(string fName)
		{
			// GetDirectoryName yields null for a null ConfigPath, so GetFullPath then throws.
			string path = Path.GetFullPath(Path.GetDirectoryName(GetConfigPath()));
			return PathCombiner.Combine(path, fName);

		}

		private string GetConfigPath()
		{
			return OpsNotifierFireZoneReport.ConfigPath;
		}
	}
}
