/*
 * Page item for the guard annunciator table report: an A4 page with start and next page values 26
 * and 28. Template files are resolved in the absolute folder of
 * OpsGuardAnnuciatorReport.ConfigPath, so that path must be set before any template is looked up.
 */
using System.IO;
using Prisarix.CAE.Report;
using Prisarix.OPS.Reports;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Reports.GuardAnnuciatorReport;

/// <summary>
///     Описывает документ с шаблоном для отчета "Таблица установки охранных извещателей".
/// </summary>
[ItemSerializable]
public sealed class GuardAnnunciatorPatternDocumentItem : CaeWordCadPatternDocumentItem
{
	public GuardAnnunciatorPatternDocumentItem()
	{
		PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
		PerStartPage = 26;
		PerNextPage = 28;
	}

	public override string GetDocTemplateFullPath(string fName)
	{
		var configPath = GetConfigPath();
		var configDirectory = Path.GetFullPath(Path.GetDirectoryName(configPath));

		return OS.PathCombiner.Combine(configDirectory, fName);
	}

	private static string GetConfigPath()
	{
		return OpsGuardAnnuciatorReport.ConfigPath;
	}
}
