/*
 * Pattern item for the light calculation report. It uses an A4 format of 210 x 297 mm, start and
 * next page values of 26 and 28, and resolves templates in the folder of
 * ElLightCalcReport.ConfigPath.
 */
using System.IO;
using Prisarix.CAE.Report;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica.Reports.LightReport
{
	[ItemSerializable]
	public class ElLightCalcReportPatternDocumentItem : CaeWordCadPatternDocumentItem
	{
		public ElLightCalcReportPatternDocumentItem()
		{
			PageFormat = @"ISO_A4_(210.00_x_297.00_MM)";
			PerStartPage = 26;
			PerNextPage = 28;
		}

		public override string GetDocTemplateFullPath(string fName)
		{
			var reportDir = Path.GetFullPath(Path.GetDirectoryName(ElLightCalcReport.ConfigPath));
			return PathCombiner.Combine(reportDir, fName);
		}
	}
}
