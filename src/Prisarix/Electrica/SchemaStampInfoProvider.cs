/*
 * Exposes the schema document fields of an ElProject through IStampDocument. CreateStampData fills
 * a ReportStampData from this document together with the project passed in, which need not be the
 * one held here. The project is stored unchecked, so a null one fails only when a property is
 * read.
 */
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica
{
    public class SchemaStampInfoProvider : IStampDocument
    {
        private readonly ElProject _project;

        public SchemaStampInfoProvider(ElProject proj)
        {
            _project = proj;
        }

        string IStampDocument.DocumentLabel => _project.SchemaDocumentLabel;
        string IStampDocument.DocumentNumber => _project.SchemaDocumentNumber;
        string IStampDocument.DocumentCode => _project.SchemaDocumentCode;
        string IStampDocument.PageNumber => _project.SchemaPageNumber;
        string IStampDocument.SheetNumber => _project.SchemaSheetNumber;

        /// <summary>
        /// Returns the same value as DocumentLabel.
        /// </summary>
        public string DocumentTitle => _project.SchemaDocumentLabel;

        public IReportStampData CreateStampData(ICaeProject project)
        {
            var ryc = new ReportStampData();
            ryc.SetDocument(this);
            ryc.SetProject(project);

            return ryc;
        }
    }
}
