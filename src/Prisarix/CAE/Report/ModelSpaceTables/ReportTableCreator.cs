/*
 * Draws a report table in the CAD drawing through IAcadReportService. The table data is taken from
 * the ReportDocument, and the drawing's paper-to-unit factor is passed along. Problems are shown
 * to the user in message boxes and are never returned or thrown, so callers cannot tell from the
 * call itself whether the table was created.
 */
using System.IO;
using System.Windows;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Report.ModelSpaceTables
{
    /// <summary>
    ///     Создатель таблицы отчета.
    /// </summary>
    [Component]
    internal sealed class ReportTableCreator : IReportTableCreator
    {
        private readonly IAcadReportService _acadReportService;
        private readonly IEngProjectService _engProjectService;
        private readonly ICwDatabaseInfo _cwDatabaseInfo;

        public ReportTableCreator(
            IEngProjectService engProjectService,
            ICwDatabaseInfo cwDatabaseInfo,
            IAcadReportService acadReportService)
        {
            Guard.ThrowIf.Argument.IsNull(acadReportService, nameof(acadReportService));
            Guard.ThrowIf.Argument.IsNull(cwDatabaseInfo, nameof(cwDatabaseInfo));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            _engProjectService = engProjectService;
            _cwDatabaseInfo = cwDatabaseInfo;
            _acadReportService = acadReportService;
        }

        /// <summary>
        ///     Отрисовывает таблицу.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <param name="templateFileName">Шаблон таблицы.</param>
        public void DrawTable(ReportDocument document, string templateFileName)
        {
            Guard.ThrowIf.Argument.IsNull(templateFileName, nameof(templateFileName));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            // A missing template produces an error box and nothing is drawn.
            if (!File.Exists(templateFileName))
            {
                MessageBox.Show(
                    string.Format(CaeProjectLocalizationDictionary.НеНайденФайл__0__.GetLocalizedString(), templateFileName),
                    PlatformLocalizationDictionary.Ошибка.GetLocalizedString(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return;
            }

            var reportTable = ReportDocument.GetDataFromReport(document);

            // The table is scaled by the paper-to-unit factor so it matches the current drawing
            // units.
            var paperToUnitCoef = _cwDatabaseInfo.GetPaperScaleToUnit();

            // The CAD window is brought forward before the service starts its interactive table
            // creation.
            CadWindowHelper.ActivateCadWindow(_engProjectService);
            switch (_acadReportService.CreateTable(templateFileName, reportTable, paperToUnitCoef, document.DocumentLabel))
            {
                // When the user cancels, no message is shown; the result is treated like success.
                case ErrCode.Ok:
                case ErrCode.FileCanceledByUser:
                    break;
                // Any other error code is reported as a damaged template file, whatever the real
                // cause.
                default:
                    MessageBox.Show(
                        CaeProjectLocalizationDictionary.ФайлШаблонаПоврежден_.GetLocalizedString(),
                        PlatformLocalizationDictionary.Ошибка.GetLocalizedString(),
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    break;
            }
        }
    }
}
