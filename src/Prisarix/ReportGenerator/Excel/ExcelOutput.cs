/*
 * Creates an Excel workbook from a list of ExcelSheet objects, using a ClosedXML session for the
 * writing and the export messages service for the file name and for opening the result. When
 * ProjectInfoService.IsFv is false it only shows an information message and returns. Exceptions
 * from generation are caught and shown as error messages, with IOException getting its own text,
 * so none reach the caller.
 */
using Prisarix.Platform.Project;
using Prisarix.Platform.Localization;
using Prisarix.ReportGenerator.Localization;
using Prisarix.ReportGenerator.Data;
using System.Collections.Generic;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.ReportGenerator.Excel
{
    public sealed class ExcelOutput
    {
        /// <summary>
        /// Resolved when the instance is created, so the platform must already provide the service
        /// at that point.
        /// </summary>
        private readonly IExportDocumentMessagesService _documentMessagesService = CwPlatform.ResolveNotNull<IExportDocumentMessagesService>();
        public void CreateDocument(IReadOnlyList<ExcelSheet> sheets, AcadTableWriteData writeData)
        {
            if (!ProjectInfoService.IsFv)
            {
                CwPlatform.ResolveNotNull<IMessageBox>().Show(LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.MicrosoftExcelНеУстановлен),
                    LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.Программа), MessageBoxButton.OK, MessageBoxImage.Information);

                return;
            }

            try
            {
                string fileName = _documentMessagesService.GetExcelFileName(writeData);
                // An empty name ends the call without creating a file or showing a message.
                if (string.IsNullOrEmpty(fileName))
                {
                    return;
                }
                
                IExcelSession excelSession = ClosedXmlSession.TryCreateExcelSession(fileName);

                // A null session also ends the call without a message.
                if (excelSession == null)
                {
                    return;
                }

                GenerateDocument(excelSession, sheets);

                // Opening happens only after GenerateDocument returned, so a failed generation
                // never opens the file.
                if (writeData.IsOpenDocumentAfterCreation)
                {
                    Guard.ThrowIf.Variable.IsNull(excelSession.ResultFileName, nameof(excelSession.ResultFileName));
                    _documentMessagesService.OpenCreatedFile(excelSession.ResultFileName);
                }
            }
            catch (System.IO.IOException)
            {
                // This handler comes before the general one so that IOException gets its own
                // message.
                CwPlatform.ResolveNotNull<IMessageBox>().Show(
                    ReportGeneratorLocalizationDictionary.ВозниклаОшибкаПриГенерацииДокумента_ДокументСТакимИменемСейчасОткрытИИспользуется_ЗакройтеФайлИПовторитеГенерацию, PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (System.Exception)
            {
                CwPlatform.ResolveNotNull<IMessageBox>().Show(ReportGeneratorLocalizationDictionary.ВозниклаОшибкаПриГенерацииДокумента_, PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void GenerateDocument(IExcelSession excelSession, IReadOnlyList<ExcelSheet> sheets)
        {
            Guard.ThrowIf.Variable.IsNull(excelSession, nameof(excelSession));
            var excelWriter = new ExcelGenerator(excelSession, sheets);
            excelWriter.GenerateDocument();
        }
    }
}
