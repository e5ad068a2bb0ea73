/*
 * Supplies report stamp values taken from the electrical project that is current when the provider
 * is constructed. The project is captured once, so later project switches are not seen. This
 * instance also serves as the stamp document passed into each ReportStampData it creates,
 * alongside the project given by the caller.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Поставщик данных штампа отчетов.
    /// </summary>
    [Utils.Component]
    public class ReportStampInfoProvider : IReportStampInfoProvider, IStampDocument
    {
        #region Поля

        private readonly ElProject? _project;

        #endregion

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ReportStampInfoProvider(ICaeApplication caeApplication)
        {
            // When there is no current project, or it is not an ElProject, the field stays null
            // and every stamp member returns null despite the null-forgiving operators.
            _project = caeApplication.CurProject?.Object as ElProject;
        }

        #region Члены IStampDocument

        string IStampDocument.DocumentLabel => _project?.SchemaDocumentLabel!;

        string IStampDocument.DocumentNumber => _project?.SchemaDocumentNumber!;

        string IStampDocument.DocumentCode => _project?.SchemaDocumentCode!;

        string IStampDocument.PageNumber => _project?.SchemaPageNumber!;

        string IStampDocument.SheetNumber => _project?.SchemaSheetNumber!;

        #endregion

        #region Члены IReportStampInfoProvider

        /// <inheritdoc />
        public string DocumentTitle => _project?.SchemaDocumentLabel!;

        /// <inheritdoc />
        public IReportStampData CreateStampData(ICaeProject project)
        {
            var reportStampData = new ReportStampData();
            reportStampData.SetDocument(this);
            reportStampData.SetProject(project);

            return reportStampData;
        }

        #endregion
    }
}
