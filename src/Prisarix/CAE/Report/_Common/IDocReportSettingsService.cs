/*
 * Sets up a document for an object derived from ReportDocument; showMessage is true whenever the
 * caller omits it.
 */
namespace Prisarix.CAE.Report._Common;

using Prisarix.CAE.Report.Ugo;
using Prisarix.Studio.Solution;

public interface IDocReportSettingsService
{
	void SetupDocument<T>(IDocument document, T documentObject, bool showMessage = true)
		 where T : ReportDocument;
}
