/*
 * Builds a DWG report from a report document. GenerateCadDocument first checks for a CAD
 * application context. SetDataToReport then copies template paths, page settings, column tags and
 * record values from the document's pattern into the WsReportTable. Only after that succeeds does
 * it open the row template database, plus the second-page database when that is a different file.
 * It then sets the starting page and makes the report through IAcadReportService with the
 * document's custom field values. Each database whose open returned ERR_ok is closed in a finally
 * block.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Localization;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.ReportGenerator.Documents;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE
{
    public static class CadDwgDataGenerator
    {
        public static void GenerateCadDocument(WsReportTable report, ReportDocument reportDocument)
        {
            // Without an application context the method stops here with a message, before any
            // database is opened or the report is filled.
            if (!CwPlatform.ResolveNotNull<ICwCadDocService>().IsApplicationContext())
            {
                CwPlatform.ResolveNotNull<IMessageBox>().Show(
                    CaeProjectLocalizationDictionary.НеУдалосьСоздатьДокументDWG_.GetLocalizedString(),
                    CaeProjectLocalizationDictionary.ОшибкаГенерацииДокумента.GetLocalizedString(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Stop);

                return;
            }

            // On false the method returns silently. Any message was already shown inside
            // SetDataToReport; some of its failure paths show none.
            if (!SetDataToReport(report, reportDocument))
            {
                return;
            }

            var caeDocDataProvider = CwPlatform.ResolveNotNull<ICaeDocDataProvider>();
            // The document is assigned before GetCustomFieldValues is called, so the custom values
            // are read for this report.
            caeDocDataProvider.Document = reportDocument;
            var customAttrs = caeDocDataProvider.GetCustomFieldValues();

            // True only when the second-page template is a different file from the row template,
            // so the same path is not opened twice.
            var isOtherPage = report.RowPath != report.OtherPage;

            var acadDBSetter = CwPlatform.ResolveNotNull<IAcadDBSetter>();

            var result = acadDBSetter.OpenDataBase(report.RowPath, false, true);

            // ERR_undefined is the starting value, so the finally block does not close a
            // second-page database that was never opened.
            var otherPageResult = ErrCode.ERR_undefined;
            if (isOtherPage)
            {
                otherPageResult = acadDBSetter.OpenDataBase(report.OtherPage, false, true);
            }

            try
            {
                // A page number of "5" gives 5. Anything that fails to parse, or is zero or
                // negative (e.g. "0", "-2", "abc"), falls back to 1.
                if (int.TryParse(reportDocument.PageNumber, out int ii) && ii > 0)
                {
                    report.StartingPageNumber = ii;
                }
                else
                {
                    report.StartingPageNumber = 1;
                }

                // The custom fields go in as two lists, keys and values, both taken from the same
                // collection.
                var errCode = CwPlatform.ResolveNotNull<IAcadReportService>().MakeReport(report, customAttrs.Keys.ToList(), customAttrs.Values.ToList());

                // Only this error code is reported to the user; any other code returned by
                // MakeReport is ignored here.
                if (errCode == ErrCode.ERR_errTempCannotSetData)
                {
                    CwPlatform.ResolveNotNull<IMessageBox>().Show(
                        CaeProjectLocalizationDictionary.НеверныйФайлШаблонаИлиУстаревшиеДанные_ОбновитеДанныеИПовторитеПопытку_.GetLocalizedString(),
                        CaeProjectLocalizationDictionary.ОшибкаГенерацииДокумента.GetLocalizedString(),
                        MessageBoxButton.OK,
                        MessageBoxImage.Stop);
                }
            }
            finally
            {
                // Each database is closed only if its own open call returned ERR_ok.
                if (result == ErrCode.ERR_ok)
                {
                    acadDBSetter.CloseDataBase(report.RowPath);
                }
                if (isOtherPage && otherPageResult == ErrCode.ERR_ok)
                {
                    acadDBSetter.CloseDataBase(report.OtherPage);
                }
            }

        }

        /// <summary>
        /// Сохраняет данные о шаблонах из отчета в wsReport
        /// </summary>
        /// <param name="report">Генерируемый в формате dwg отчет *.wsrowdata</param>
        /// <param name="reportDocument">Сохраняемый в dwg отчет *.Report</param>
        /// <returns>true - Успешное сохранение данных либо false - нет данных для сохранения/данные некорректны</returns>
        private static bool SetDataToReport(WsReportTable report, ReportDocument reportDocument)
        {
            // A pattern that is not an ICadDwgPattern makes the method return false without any
            // message.
            var pattern = reportDocument.Report.Pattern.Document as ICadDwgPattern;
            if (pattern == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(pattern.CadDocBlocks))
            {
                var errorMessage = CaeProjectLocalizationDictionary.ОбновитеДокумент_НеверноЗаданФорматШаблона_НеЗаданШаблонСтрокОтчетаДляГенерацииВDWG.GetLocalizedString();
                CwPlatform.ResolveNotNull<IMessageBox>().Show(
                    errorMessage,
                    CaeProjectLocalizationDictionary.ОшибкаШаблона.GetLocalizedString(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);

                return false;
            }

            // Row and header paths both resolve to the same blocks file, relative to the
            // document's base folder (see GetBaseFolder overrides).
            report.RowPath = PathCombiner.Combine(reportDocument.GetBaseFolder(), pattern.CadDocBlocks);
            report.HeaderPath = PathCombiner.Combine(reportDocument.GetBaseFolder(), pattern.CadDocBlocks);

            report.PerStartLines = pattern.PerStartPage;
            report.PerNextLines = pattern.PerNextPage;
            report.PageFormat = pattern.PageFormat;

            // The first-page template is required. With custom templates enabled, SelectTemplate
            // may replace the path; if it returns false, this method returns false with no message
            // of its own.
            if (!string.IsNullOrEmpty(pattern.CadDocFirstPage))
            {
                report.FirstPage = PathCombiner.Combine(reportDocument.GetBaseFolder(), pattern.CadDocFirstPage);
                if (CwPlatform.ResolveNotNull<IDocumentGenerator>().UseCustomTemplate)
                {
                    if (ReportDocument.SelectTemplate(report.FirstPage, ReportDocument.FileTypeEnum.DWG, out string cadStampTemplate))
                    {
                        report.FirstPage = cadStampTemplate;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                var errorMessage = CaeProjectLocalizationDictionary.ОбновитеДокумент_НеверноЗаданФорматШаблона_НеЗаданШаблонПервойСтарницыОтчетаДляГенерацииВDWG.GetLocalizedString();
                CwPlatform.ResolveNotNull<IMessageBox>().Show(
                    errorMessage,
                    CaeProjectLocalizationDictionary.ОшибкаШаблона.GetLocalizedString(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);

                return false;
            }

            // The second-page template is also required. Its path becomes OtherPage, which
            // GenerateCadDocument compares with RowPath.
            if (!string.IsNullOrEmpty(pattern.CadDocSecondPage))
            {
                report.OtherPage = PathCombiner.Combine(reportDocument.GetBaseFolder(), pattern.CadDocSecondPage);
            }
            else
            {
                var errorMessage = CaeProjectLocalizationDictionary.ОбновитеДокумент_НеверноЗаданФорматШаблона_НеЗаданШаблонВторойСтарницыОтчетаДляГенерацииВDWG.GetLocalizedString();
                CwPlatform.ResolveNotNull<IMessageBox>().Show(
                    errorMessage,
                    CaeProjectLocalizationDictionary.ОшибкаШаблона.GetLocalizedString(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);

                return false;
            }

            report.IsNumerical = false;

            // Only visible columns are validated and exported. Paths and page settings were
            // already written to the report before this point, so a failure here leaves them set.
            var columns = reportDocument.Report.Pattern.Document.GetChildren<PatternDocumentColumnItem>();
            var hash = new HashSet<string>();
            foreach (var column in columns.Where(col => col.Visible))
            {
                // The duplicate check runs before the empty check. A column with an empty tag is
                // added to the set first and then rejected by the empty check on its first
                // occurrence. So the duplicate message appears only for repeated non-empty tags.
                if (!hash.Add(column.Tag))
                {
                    // The inner message naming the column's Text is built first, then wrapped in
                    // the general template-error text.
                    var message = string.Format(CaeProjectLocalizationDictionary.ПараметрTagКолонки_0_УжеИспользуетсяВДругойКолонке.GetLocalizedString(), column.Text);
                    message = string.Format(CaeProjectLocalizationDictionary.ОбновитеДокумент_НеверноЗаданФорматШаблона__0_.GetLocalizedString(), message);
                    CwPlatform.ResolveNotNull<IMessageBox>().Show(
                        message,
                        CaeProjectLocalizationDictionary.ОшибкаШаблона.GetLocalizedString(),
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);

                    return false;
                }

                if (string.IsNullOrEmpty(column.Tag))
                {
                    var message = string.Format(CaeProjectLocalizationDictionary.ДляКолонки_0_НеЗаданПараметрTagДляВыводаВDWG.GetLocalizedString(), column.Text);
                    message = string.Format(CaeProjectLocalizationDictionary.ОбновитеДокумент_НеверноЗаданФорматШаблона__0_.GetLocalizedString(), message);
                    CwPlatform.ResolveNotNull<IMessageBox>().Show(
                        message,
                        CaeProjectLocalizationDictionary.ОшибкаШаблона.GetLocalizedString(),
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);

                    return false;
                }

                report.AddColumn(column.Tag);
            }

            // Each document record becomes one report record. Values are looked up by the column's
            // Text and stored under its Tag; a column with no value in the record is left unset.
            foreach (var docRecord in reportDocument.Report.DocRecords)
            {
                var reportRecord = report.AddNewRecord();
                foreach (var col in columns.Where(col => col.Visible))
                {
                    var systemDocRecord = docRecord[col.Text];
                    if (systemDocRecord != null)
                    {
                        reportRecord[col.Tag] = systemDocRecord.StringValue;
                    }
                }
            }

            return true;
        }
    }
}
