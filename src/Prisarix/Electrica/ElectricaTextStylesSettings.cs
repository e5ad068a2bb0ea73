/*
 * Registers the report text styles through the AcadServicesReportService property that the base
 * class exposes. Each call pairs a style key with a display name that is localized when the call
 * runs, and every style gets the same third argument, 2.5. The keys come from CwTextStyles,
 * ElTextStyles and AcadContour, and the names come from three localization dictionaries.
 */
using Prisarix.Acad;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Marked as a component so it can be created with its report service supplied, and it adds
    /// only the style list below to TextStylesSettings.
    /// </summary>
    [Component]
    public sealed class ElectricaTextStylesSettings : TextStylesSettings
    {
        /// <summary>
        /// The report service is handed straight to the base class, which stores it for
        /// InitializeSpecific.
        /// </summary>
        public ElectricaTextStylesSettings(IAcadReportService acadServicesReportService)
            : base(acadServicesReportService)
        {
        }

        /// <summary>
        /// Overrides the base hook with a fixed list of thirteen InsertTextStyle calls, which run
        /// in the order written.
        /// </summary>
        protected override void InitializeSpecific()
        {
            // Table styles shared with the base module: a head and a content style each for
            // equipment, document lists and drawing lists, named from the CAE dictionary.
            AcadServicesReportService.InsertTextStyle(CwTextStyles.EQUIP_HEAD_STYLE, LocalizationManagerExtension.GetLocalizedString(Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.ЗаголовокТаблицыСтатей), 2.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.EQUIP_CONT_STYLE, LocalizationManagerExtension.GetLocalizedString(Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.ТаблицаСтатей), 2.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.DOCSLIST_HEAD_STYLE, LocalizationManagerExtension.GetLocalizedString(Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.ЗаголовокТаблицыДокументов), 2.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.DOCSLIST_CONT_STYLE, LocalizationManagerExtension.GetLocalizedString(Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.ТаблицаДокументов), 2.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.DRAWINGSLIST_HEAD_STYLE, LocalizationManagerExtension.GetLocalizedString(Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.ЗаголовокТаблицыЧертежей), 2.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.DRAWINGSLIST_CONT_STYLE, LocalizationManagerExtension.GetLocalizedString(Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.ТаблицаЧертежей), 2.5);
            // Styles specific to this module for the RTM report, named from the add-in's own
            // dictionary.
            AcadServicesReportService.InsertTextStyle(ElTextStyles.RTM_REPORT_HEAD_STYLE, LocalizationManagerExtension.GetLocalizedString(ElectricaAddInLocalizationDictionary.РТМ_Заголовок), 2.5);
            AcadServicesReportService.InsertTextStyle(ElTextStyles.RTM_REPORT_CONT_STYLE, LocalizationManagerExtension.GetLocalizedString(ElectricaAddInLocalizationDictionary.РТМ_Содержание), 2.5);
            // Cable register table styles, named from the wire-common dictionary rather than the
            // CAE one.
            AcadServicesReportService.InsertTextStyle(ElTextStyles.CABEL_DICT_HEAD_STYLE, LocalizationManagerExtension.GetLocalizedString(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ЗаголовокТаблицыКабельногоРегистра), 2.5);
            AcadServicesReportService.InsertTextStyle(ElTextStyles.CABEL_DICT_CONT_STYLE, LocalizationManagerExtension.GetLocalizedString(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТаблицаКабельногоРегистра), 2.5);
            // General text, circle and text-element styles; the circle key comes from AcadContour,
            // not from a style class.
            AcadServicesReportService.InsertTextStyle(CwTextStyles.TEXT_STYLE, LocalizationManagerExtension.GetLocalizedString(Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.ОбщийСтиль), 2.5);
            AcadServicesReportService.InsertTextStyle(AcadContour.CircleTextStyle, LocalizationManagerExtension.GetLocalizedString(Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Круг), 2.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.TEXT_ELEMENT_STYLE, LocalizationManagerExtension.GetLocalizedString(Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Текст), 2.5);
        }
    }
}
