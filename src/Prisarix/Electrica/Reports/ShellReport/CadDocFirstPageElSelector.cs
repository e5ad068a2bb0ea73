/*
 * Selector used by the CadDocFirstPage property editor. Select calls the owning pattern item's
 * SelectCadDocFirstPage and returns whatever that call returns.
 */
using Prisarix.Kit.Editors;

namespace Prisarix.Electrica.Reports.ShellReport
{
	public class CadDocFirstPageElSelector : ISelectObjectEditorSelector
	{
		private readonly ElShellReportBasePatternDocumentItem _elShellReport;

		public CadDocFirstPageElSelector(ElShellReportBasePatternDocumentItem elShellReport)
		{
			_elShellReport = elShellReport;
		}

		public object Select()
		{
			return _elShellReport.SelectCadDocFirstPage();
		}
	}
}
