/*
 * Registers the text styles used in SCS drawings. The base class exposes the report service as
 * AcadServicesReportService, and InitializeSpecific uses it to insert fourteen styles. Each style
 * has a key, a localized display name and a size. Most keys come from the shared CwTextStyles,
 * four come from ScsTextStyles and one comes from AcadContour. Every style has size 2.5 except the
 * cable schema style at 3.5. To add a style, add another InsertTextStyle call here with a unique
 * key.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.AiTools;
using Prisarix.CAE.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS.AddIn;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    /// <summary>
    /// Предоставляет доступ к настройкам текстовых стилей схем СКС
    /// </summary>
    [Component]
    public sealed class ScsTextStylesSettings : TextStylesSettings
    {
        /// <summary>
        /// The report service goes only to the base class, which makes it available below as
        /// AcadServicesReportService.
        /// </summary>
        public ScsTextStylesSettings(IAcadReportService acadServicesReportService)
            : base(acadServicesReportService)
        {

        }
        
        protected override void InitializeSpecific()
        {
            // Styles come in header and content pairs: equipment, documentation list, drawing set
            // list, calculated data and cable dictionary.
            AcadServicesReportService.InsertTextStyle(CwTextStyles.EQUIP_HEAD_STYLE, CaeProjectLocalizationDictionary.Оборудование_Заголовок.GetLocalizedString(), 2.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.EQUIP_CONT_STYLE, CaeProjectLocalizationDictionary.Оборудование_Содержание.GetLocalizedString(), 2.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.DOCSLIST_HEAD_STYLE, CaeProjectLocalizationDictionary.Ведомость_документации_Заголовок.GetLocalizedString(), 2.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.DOCSLIST_CONT_STYLE, CaeProjectLocalizationDictionary.Ведомость_документации_Содержание.GetLocalizedString(), 2.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.DRAWINGSLIST_HEAD_STYLE, CaeProjectLocalizationDictionary.Ведомость_комплекта_чертежей_Заголовок.GetLocalizedString(), 2.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.DRAWINGSLIST_CONT_STYLE, CaeProjectLocalizationDictionary.Ведомость_комплекта_чертежей_Содержание.GetLocalizedString(), 2.5);
            // From here the four calculation and cable dictionary keys come from ScsTextStyles
            // instead of the shared CwTextStyles.
            AcadServicesReportService.InsertTextStyle(ScsTextStyles.CALC_HEAD_STYLE, ScsAddinLocalizationDictionary.Расчетные_общие_Данные_Заголовок.GetLocalizedString(), 2.5);
            AcadServicesReportService.InsertTextStyle(ScsTextStyles.CALC_CONT_STYLE, ScsAddinLocalizationDictionary.Расчетные_общие_Данные_Содержание.GetLocalizedString(), 2.5);
            AcadServicesReportService.InsertTextStyle(ScsTextStyles.CABEL_DICT_HEAD_STYLE, WireCommonLocalizationDictionary.Заголовок_таблицы_словаря_кабелей.GetLocalizedString(), 2.5);
            AcadServicesReportService.InsertTextStyle(ScsTextStyles.CABEL_DICT_CONT_STYLE, WireCommonLocalizationDictionary.Содержимое_таблицы_словаря_кабелей.GetLocalizedString(), 2.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.TEXT_STYLE, CaeProjectLocalizationDictionary.Текст.GetLocalizedString(), 2.5);
            // This key is taken from AcadContour, so it stays tied to that class's
            // CircleTextStyle.
            AcadServicesReportService.InsertTextStyle(AcadContour.CircleTextStyle, CaeProjectLocalizationDictionary.ОкружностьДляНомера.GetLocalizedString(), 2.5);
            // This is the only style registered at 3.5, larger than the 2.5 used by the others.
            AcadServicesReportService.InsertTextStyle(CwTextStyles.SHELL_SCHEMA_GEN, WireCommonLocalizationDictionary.Схема_кабелей.GetLocalizedString(), 3.5);
            AcadServicesReportService.InsertTextStyle(CwTextStyles.TEXT_ELEMENT_STYLE, CaeProjectLocalizationDictionary.Текстовый_объект.GetLocalizedString(), 2.5);
        }
    }

}
