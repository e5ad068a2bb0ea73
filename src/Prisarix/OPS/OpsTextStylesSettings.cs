/*
 * Registers the text styles used by reports through the injected IAcadReportService, which is
 * handed to the TextStylesSettings base. InitializeSpecific makes one InsertTextStyle call per
 * style, eleven in all, each with a style key, a display name and a number. The display names are
 * localized by GetLocalizedString when the call runs, so they follow the localization active at
 * initialization time. Keys come from CwTextStyles, OpsTextStyles and AcadContour. The last
 * argument is 2.5 for every style except SHELL_SCHEMA_GEN, which gets 3.5.
 */
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.OPS;

[Component]
public sealed class OpsTextStylesSettings : TextStylesSettings
{
    /// <summary>
    /// The service reaches the base class here and is used inside InitializeSpecific as
    /// AcadServicesReportService.
    /// </summary>
    public OpsTextStylesSettings(IAcadReportService acadServicesReportService) : base(acadServicesReportService)
    {
    }

    /// <summary>
    /// The calls do not depend on each other, so their order only decides the sequence in which the
    /// styles are inserted.
    /// </summary>
    protected override void InitializeSpecific()
    {
        // Стиль текста для заголовка спецификации
        AcadServicesReportService.InsertTextStyle(CwTextStyles.EQUIP_HEAD_STYLE,
            CaeProjectLocalizationDictionary.Стиль_заголовка_спецификации.GetLocalizedString(), 2.5);

        // Стиль текста для строк спецификации
        AcadServicesReportService.InsertTextStyle(CwTextStyles.EQUIP_CONT_STYLE,
            CaeProjectLocalizationDictionary.Стиль_строк_спецификации.GetLocalizedString(), 2.5);


        // Стиль текста для заголовка ведомости
        AcadServicesReportService.InsertTextStyle(CwTextStyles.DOCSLIST_HEAD_STYLE,
            CaeProjectLocalizationDictionary.Стиль_заголовка_ведомости.GetLocalizedString(), 2.5);

        //Стиль для текста строк ведомости
        AcadServicesReportService.InsertTextStyle(CwTextStyles.DOCSLIST_CONT_STYLE,
            CaeProjectLocalizationDictionary.Стиль_строк_ведомости.GetLocalizedString(),
            2.5);

        //Стиль для текста заголовка титульника
        AcadServicesReportService.InsertTextStyle(CwTextStyles.DRAWINGSLIST_HEAD_STYLE,
            CaeProjectLocalizationDictionary.Стиль_заголовка_титульного_листа.GetLocalizedString(),
            2.5);

        //Стиль для текста титульника
        AcadServicesReportService.InsertTextStyle(CwTextStyles.DRAWINGSLIST_CONT_STYLE,
            CaeProjectLocalizationDictionary.Стиль_титульного_листа.GetLocalizedString(),
            2.5);


        //Стиль для текста строк кабельного журнала
        AcadServicesReportService.InsertTextStyle(OpsTextStyles.CABEL_DICT_CONT_STYLE,
            WireCommonLocalizationDictionary.Стиль_строк_кабельного_журнала.GetLocalizedString(),
            2.5);

        //Стиль для основного текста в ведомость 
        AcadServicesReportService.InsertTextStyle(CwTextStyles.TEXT_STYLE,
            CaeProjectLocalizationDictionary.Стиль_основного_текста.GetLocalizedString(), 2.5);

        //Стиль для текста в кружочках контуров
        AcadServicesReportService.InsertTextStyle(AcadContour.CircleTextStyle,
            CaeProjectLocalizationDictionary.Стиль_текста_контуров.GetLocalizedString(),
            2.5);

        // Стиль текста для заголовка спецификации схем ШК
        AcadServicesReportService.InsertTextStyle(OpsTextStyles.SHELL_SCHEMA_GEN,
            WireCommonLocalizationDictionary.Стиль_заголовка_схем_ШК.GetLocalizedString(),
            3.5);
        
        // Registers the element text style, with the same 2.5 value as most of the others.
        AcadServicesReportService.InsertTextStyle(CwTextStyles.TEXT_ELEMENT_STYLE,
            CaeProjectLocalizationDictionary.Стиль_текста_элементов.GetLocalizedString(),
            2.5);
    }
}
