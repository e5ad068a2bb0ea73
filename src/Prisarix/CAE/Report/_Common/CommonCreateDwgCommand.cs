/*
 * Inserts the report's data as a table into the drawing currently open in CAD. The table uses the
 * first-page template of the pattern. The base Do validates the pattern before DoImpl runs. This
 * command is enabled only while a current drawing path exists.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;

using System.IO;
using Prisarix.CAE.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Core;

namespace Prisarix.CAE.Report._Common;

[FullLicenseCommand]
public sealed class CommonCreateDwgCommand<TReport> : DocReportCommand<TReport>, ICommandNoActivateMainForm
    where TReport : ReportDocument
{
    private readonly IEngProjectService _engProjectService;
    private readonly ICwCadDocService _cwCadDocService;
    private readonly IAcadReportService _acadServicesReportService;
    private readonly ICwDatabaseInfo _cwDatabaseInfo;


    public CommonCreateDwgCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IEngProjectService engProjectService, ICwCadDocService cwCadDocService, IAcadReportService acadServicesReportService,
        IDocReportSettingsService docReportSettings, ICwDatabaseInfo cwDatabaseInfo)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
        Guard.ThrowIf.Argument.IsNull(cwCadDocService, nameof(cwCadDocService));
        Guard.ThrowIf.Argument.IsNull(acadServicesReportService, nameof(acadServicesReportService));
        Guard.ThrowIf.Argument.IsNull(cwDatabaseInfo, nameof(cwDatabaseInfo));
        _engProjectService = engProjectService;
        _cwCadDocService = cwCadDocService;
        _acadServicesReportService = acadServicesReportService;
        _cwDatabaseInfo = cwDatabaseInfo;
    }


    /// <summary>
    /// Replaces the base rule, which was Enabled equals Supported. The only test here is whether
    /// the CAD service reports a non-empty current drawing path, so Supported is not consulted.
    /// </summary>
    public override bool Enabled
    {
        get
        {
            _cwCadDocService.GetCurrentDwg(out var dwgFilePathCurrent);
            return !string.IsNullOrEmpty(dwgFilePathCurrent);
        }
    }


    /// <summary>
    /// The pattern document is expected to be a word/CAD pattern item. Its CadDocFirstPage name is
    /// resolved to a full template path.
    /// </summary>
    public override void DoImpl()
    {
        var patternDocumentItem = DocumentObject.Report.Pattern.Document as CaeWordCadPatternDocumentItem;
        var docTemplateFirstPage = patternDocumentItem.GetDocTemplateFullPath(patternDocumentItem.CadDocFirstPage);
        // An empty resolved path means no template is configured. The user sees a localized error
        // and nothing is drawn.
        if (string.IsNullOrEmpty(docTemplateFirstPage)) {
            MessageBoxOutput.Show(LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>
                    (StudioKitLocalizationDictionary.УкажитеШаблонДокументаWORD), PlatformLocalizationDictionary.Caption_Error,
                MessageBoxButton.OK, MessageBoxImage.Error);
            return;
        }

        // The error message shows the configured CadDocFirstPage name, not the resolved full path.
        if (!File.Exists(docTemplateFirstPage)) {
            MessageBoxOutput.Show(string.Format(
                    LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>
                        (CaeProjectLocalizationDictionary.НеСуществуетФайл__0__), patternDocumentItem.CadDocFirstPage),
                PlatformLocalizationDictionary.Caption_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            return;
        }

        // The data is read from the report before the CAD window is activated. The paper-scale
        // factor from the drawing database then sizes the table.
        var content = ReportDocument.GetDataFromReport(DocumentObject);
        CadWindowHelper.ActivateCadWindow(_engProjectService);
        var paperScaleToUnit = _cwDatabaseInfo.GetPaperScaleToUnit();
        _acadServicesReportService.CreateTable(docTemplateFirstPage, content, paperScaleToUnit, "");
    }
}
