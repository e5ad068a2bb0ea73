/*
 * Lays out the penetration table on A4 pages and resolves template file names inside the folder of
 * PenetrationReport.ConfigPath.
 */
using System.IO;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Report.Penetration;

[ItemSerializable]
internal sealed class PenetrationTableDocumentItem : CaeWordCadPatternDocumentItem
{
	public PenetrationTableDocumentItem()
	{
		PageFormat = A4_210x297;
		PerStartPage = 26;
		PerNextPage = 28;
	}

	public override string GetDocTemplateFullPath(string fName)
	{
		// The name is combined with the absolute directory of the config path; a config path
		// without a directory part throws.
		var report = GetConfigPath();
		var directoryName = Path.GetDirectoryName(report);
		Guard.ThrowIf.Variable.IsNull(directoryName);
		var initialDir = Path.GetFullPath(directoryName);
		Guard.ThrowIf.Variable.IsNull(directoryName);
		return PathCombiner.Combine(initialDir, fName);
	}

	private string GetConfigPath()
	{
		return PenetrationReport.ConfigPath;
	}
}
