/*
 * Shell report pattern item that locates its files through ElShellReport.ConfigPath.
 */
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica.Reports.ShellReport
{
	[ItemSerializable]
	public class ElShellReportPatternDocumentItem : ElShellReportBasePatternDocumentItem
	{
		protected override string GetPath()
		{
			return ElShellReport.ConfigPath;
		}
	}
}
