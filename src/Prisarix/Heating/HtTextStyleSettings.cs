/*
 * Registers the heating text styles through the report service. Each call pairs an HtTextStyles
 * name, or one contour style name, with a localized description and a height.
 */
using Prisarix.Utils;
using Prisarix.Acad;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.ModuleBase;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Localization;

namespace Prisarix.Heating
{
    [Component()]
    public sealed class HtTextStyleSettings : TextStylesSettings, IHtTextStyleSettings, ICwComponent
    {
        /// <summary>
        /// The base class keeps the service as AcadServicesReportService, and InitializeSpecific
        /// uses it.
        /// </summary>
        public HtTextStyleSettings(IAcadReportService acadServicesReportService) : base(acadServicesReportService)
        {
        }

        protected override void InitializeSpecific()
        {
            // Styles come in heading and content pairs: equipment, document list, drawings list
            // and calculation data. Each pair uses height 2.5.
            AcadServicesReportService.InsertTextStyle(HtTextStyles.EQUIP_HEAD_STYLE, CaeProjectLocalizationDictionary.ШрифтОбозначений.GetLocalizedString<CaeProjectLocalizationDictionary>(), 2.5);
            AcadServicesReportService.InsertTextStyle(HtTextStyles.EQUIP_CONT_STYLE, CaeProjectLocalizationDictionary.ПоСпоИШрифтСодержания.GetLocalizedString<CaeProjectLocalizationDictionary>(), 2.5);
            AcadServicesReportService.InsertTextStyle(HtTextStyles.DOCSLIST_HEAD_STYLE, CaeProjectLocalizationDictionary.ШрифтОглавления.GetLocalizedString<CaeProjectLocalizationDictionary>(), 2.5);
            AcadServicesReportService.InsertTextStyle(HtTextStyles.DOCSLIST_CONT_STYLE, CaeProjectLocalizationDictionary.ПоСпоИШрифтСодержанияДокуметаци.GetLocalizedString<CaeProjectLocalizationDictionary>(), 2.5);
            AcadServicesReportService.InsertTextStyle(HtTextStyles.DRAWINGSLIST_HEAD_STYLE, CaeProjectLocalizationDictionary.ШрифтОболовки.GetLocalizedString<CaeProjectLocalizationDictionary>(), 2.5);
            AcadServicesReportService.InsertTextStyle(HtTextStyles.DRAWINGSLIST_CONT_STYLE, CaeProjectLocalizationDictionary.ШрифтСодержанияОболовки.GetLocalizedString<CaeProjectLocalizationDictionary>(), 2.5);
            // The two calculation styles take their descriptions from the heating add-in
            // dictionary, while the other styles use the CAE project dictionary.
            AcadServicesReportService.InsertTextStyle(HtTextStyles.CALC_HEAD_STYLE, HtAddinLocalizationDictionary.Расчетные_общие_Данные_Заголовок.GetLocalizedString<HtAddinLocalizationDictionary>(), 2.5);
            AcadServicesReportService.InsertTextStyle(HtTextStyles.CALC_CONT_STYLE, HtAddinLocalizationDictionary.Расчетные_общие_Данные_Содержание.GetLocalizedString<HtAddinLocalizationDictionary>(), 2.5);
            // The general TEXT_STYLE is the only style here with height 1.5; all the others use
            // 2.5.
            AcadServicesReportService.InsertTextStyle(HtTextStyles.TEXT_STYLE, CaeProjectLocalizationDictionary.ПоСпо3.GetLocalizedString<CaeProjectLocalizationDictionary>(), 1.5);
            AcadServicesReportService.InsertTextStyle(HtTextStyles.TEXT_ELEMENT_STYLE,CaeProjectLocalizationDictionary.ШрифтПояснительныхНадписей.GetLocalizedString<CaeProjectLocalizationDictionary>(), 2.5);
            // The style name comes from AcadContour.CircleTextStyle instead of HtTextStyles, so
            // this registration uses the name that AcadContour exposes.
            AcadServicesReportService.InsertTextStyle(AcadContour.CircleTextStyle,CaeProjectLocalizationDictionary.ШрифтОбозначенииСтояков.GetLocalizedString<CaeProjectLocalizationDictionary>(), 2.5);
        }
    }
}
