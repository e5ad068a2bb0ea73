/*
 * Report command that draws a table into the current document: DoImpl joins the document's base
 * folder with a fixed drawing file name and hands the document and that path to the injected table
 * creator.
 */
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.ModelSpaceTables;
using static Prisarix.OS;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.CAE.Report.AppliedDocsList
{
    public sealed class AppliedDocsListInDocumentCreator : DocReportCommand<CAE.AppliedDocsList>
    {
        private readonly IReportTableCreator _tableCreator;

        public AppliedDocsListInDocumentCreator(ICaeApplication caeApplication,
            IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings,
            IReportTableCreator tableCreator)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            // A null table creator fails here at construction rather than later inside DoImpl.
            Guard.ThrowIf.Argument.IsNull(tableCreator);

            _tableCreator = tableCreator;
        }

        public override void DoImpl()
        {
            string fName = PathCombiner.Combine(DocumentObject.GetBaseFolder(), "table_doc_register.dwg");

            _tableCreator.DrawTable(DocumentObject, fName);
        }
    }
}
