/*
 * Registers the text styles used by ASU drawings and reports with the CAD report service.
 * InitializeSpecific is the TextStylesSettings hook for style setup, and each call passes a style
 * name, a localized display caption and a text height. The constructor only forwards the service
 * to the base class after checking it for null.
 */
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Settings;


[Component]
public sealed class AsuTextStylesSettings : TextStylesSettings
{
    public AsuTextStylesSettings(IAcadReportService acadServicesReportService)
        : base(acadServicesReportService)
    {
        Guard.ThrowIf.Argument.IsNull(acadServicesReportService);
    }

    protected override void InitializeSpecific()
    {
        // Table headers and rows, revision text, revision number circles and drawing element text
        // all use height 2.5.
        AcadServicesReportService.InsertTextStyle(CwTextStyles.EQUIP_HEAD_STYLE, CaeProjectLocalizationDictionary.ПараметрОформленияЗаголовка.GetLocalizedString(), 2.5);
        AcadServicesReportService.InsertTextStyle(CwTextStyles.EQUIP_CONT_STYLE, CaeProjectLocalizationDictionary.ПараметрОформленияСтрок.GetLocalizedString(), 2.5);
        // The division, automation and structural scheme styles use the larger height 3.5, while
        // signal captions on the automation scheme stay at 2.5.
        AcadServicesReportService.InsertTextStyle("ASU_DIVISION_SCHEME_STYLE", AsuAddinLocalizationDictionary.СхемаДеления.GetLocalizedString(), 3.5);
        AcadServicesReportService.InsertTextStyle("ASU_AUTOMATION_SCHEME_STYLE", AsuAddinLocalizationDictionary.СхемаАвтоматизации.GetLocalizedString(), 3.5);
        AcadServicesReportService.InsertTextStyle("ASU_AUTOMATION_SCHEME_SIGNAL_STYLE", AsuAddinLocalizationDictionary.СхемаАвтоматизации_ПодписиСигналов.GetLocalizedString(), 2.5);
        AcadServicesReportService.InsertTextStyle("ASU_STRUCTURAL_SCHEME_STYLE", AsuAddinLocalizationDictionary.СтруктурнаяСхема.GetLocalizedString(), 3.5);
        AcadServicesReportService.InsertTextStyle(CwTextStyles.TEXT_STYLE, CaeProjectLocalizationDictionary.ПараметрТекстаОформленияНовоеИзменение.GetLocalizedString(), 2.5);
        AcadServicesReportService.InsertTextStyle(AcadContour.CircleTextStyle, CaeProjectLocalizationDictionary.НомерНовогоИзменения.GetLocalizedString(), 2.5);
        AcadServicesReportService.InsertTextStyle(CwTextStyles.TEXT_ELEMENT_STYLE, CaeProjectLocalizationDictionary.ПараметрТекстаЭлементаОформления.GetLocalizedString(), 2.5);
    }
}
