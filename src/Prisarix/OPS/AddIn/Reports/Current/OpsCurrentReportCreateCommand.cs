/*
 * Command that inserts the current report as a table into the active CAD drawing. It is enabled
 * only while the document service reports a non-empty path for the current drawing. DoImpl
 * resolves the template file for the table's first page from the report's document item. If that
 * path is empty or the file does not exist, it shows an error and stops. Otherwise it extracts the
 * report data, activates the CAD window and creates the table scaled by the drawing's
 * paper-scale-to-unit factor.
 */
using System.IO;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Guard;
using Prisarix.OPS.Reports;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Studio.Localization;

namespace Prisarix.OPS.AddIn.Reports.Current;

[FullLicenseCommand]
public sealed class OpsCurrentReportCreateCommand :
    DocReportCommand<OpsCurrentReport>,
    ICommandNoActivateMainForm
{
    private readonly IEngProjectService _engEngProjectService;
    private readonly ICwDatabaseInfo _cwDatabaseInfo;
    private readonly IAcadReportService _acadServicesReportService;
    private readonly ICwCadDocService _docService;

    public OpsCurrentReportCreateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IEngProjectService engProjectService, ICwDatabaseInfo cwDatabaseInfo,
        IAcadReportService cadReportService, IDocReportSettingsService docReportSettings, ICwCadDocService docService)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(docService, nameof(docService));
        Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
        Guard.ThrowIf.Argument.IsNull(cwDatabaseInfo, nameof(cwDatabaseInfo));
        Guard.ThrowIf.Argument.IsNull(cadReportService, nameof(cadReportService));

        _engEngProjectService = engProjectService;
        _cwDatabaseInfo = cwDatabaseInfo;
        _acadServicesReportService = cadReportService;
        _docService = docService;
    }

    public override bool Enabled
    {
        get
        {
            // The return value is ignored; only the out path decides whether the command is
            // available.
            _docService.GetCurrentDwg(out var path);
            return !string.IsNullOrEmpty(path);
        }
    }

    public override void DoImpl()
    {
        var report = DocumentObject.Report.Pattern.Document as OpsCurrentTableDocumentItem;
        // The template path comes from the first-page document setting. Both checks below must
        // pass before any report data is read or the CAD window is touched.
        var docPath = report.GetDocTemplateFullPath(report.CadDocFirstPage);

        if (string.IsNullOrEmpty(docPath))
        {
            MessageBoxOutput.Show(StudioKitLocalizationDictionary.ЕслиШаблонДокументаПуст.GetLocalizedString(),
                PlatformLocalizationDictionary.Ошибка,
                MessageBoxButton.OK,
                MessageBoxImage.Error);

            return;
        }

        if (!File.Exists(docPath))
        {
            // The error text shows the configured first-page setting, not the resolved full path.
            MessageBoxOutput.Show(
                string.Format(
                    CaeProjectLocalizationDictionary.Файл_0_указанный_в_параметрах_документа_на_первую_страницу_таблицы_не_найден.GetLocalizedString(),
                    report.CadDocFirstPage),
                PlatformLocalizationDictionary.Ошибка,
                MessageBoxButton.OK,
                MessageBoxImage.Error);

            return;
        }

        var data = ReportDocument.GetDataFromReport(DocumentObject);
        // The CAD window is brought forward only after the data has been taken from the report and
        // just before the table is created.
        CadWindowHelper.ActivateCadWindow(_engEngProjectService);
        var paperScaleToUnit = _cwDatabaseInfo.GetPaperScaleToUnit();
        _acadServicesReportService.CreateTable(docPath, data, paperScaleToUnit, "");
    }
}
