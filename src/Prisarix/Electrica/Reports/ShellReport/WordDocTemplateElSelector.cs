/*
 * Selector used by the WordDocTemplate property editor. Select calls the owning pattern item's
 * SelectWordDocTemplate and returns whatever that call returns.
 */
using Prisarix.Kit.Editors;

namespace Prisarix.Electrica.Reports.ShellReport
{
	public class WordDocTemplateElSelector : ISelectObjectEditorSelector
	{
		private readonly ElShellReportBasePatternDocumentItem _elShellReport;

		public WordDocTemplateElSelector(ElShellReportBasePatternDocumentItem elShellReport)
		{
			_elShellReport = elShellReport;
		}

		public object Select()
		{
			return _elShellReport.SelectWordDocTemplate();
		}
	}
}
