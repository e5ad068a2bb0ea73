/*
 * Shell selection report pattern item that resolves its template and drawing files through
 * ElShellSelectionReport.ConfigPath.
 */
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica.Reports.ShellReport
{
	[ItemSerializable]
	public class ElShellSelectionReportPatternDocumentItem : ElShellReportBasePatternDocumentItem
	{
		protected override string GetPath()
		{
			return ElShellSelectionReport.ConfigPath;
		}
	}
}
