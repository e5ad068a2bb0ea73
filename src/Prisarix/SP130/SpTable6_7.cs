/*
 * Declares five table classes on T6_7Base that differ only in data. Each constructor fills
 * TableName and Description from localization dictionary entries and points FileName at its own
 * XML file. Each SpTable override returns its own SpTableEnum member, so callers can tell the
 * tables apart.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

// ReSharper disable InconsistentNaming

namespace Prisarix.SP130;

public class T6_7_13 : T6_7Base
{
    public T6_7_13()
    {
        // The interpolated string only wraps one localized value. TableName and Description are
        // computed once here, so an instance keeps the text it got when it was built.
        TableName =
            $"{Sp130LocalizationDictionary.Т6_7П_13.GetLocalizedString()}";
        Description =
            $"{Sp130LocalizationDictionary.ЛабораторногоИУчебногоОборудованияОбщеобразовательныхШкол_Профессионально_техническихУчилищ_СреднихСпециальныхУчебныхЗаведений
                .GetLocalizedString()}";
        // The file name follows the class name, T6_7_13 plus the .xml extension. The four sibling
        // classes use the same pattern.
        FileName = "T6_7_13.xml";
    }

    /// <summary>
    /// Each of the five classes returns a different SpTableEnum member. Keep it unique when adding
    /// a table.
    /// </summary>
    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_7_13;
}

public class T6_7_14 : T6_7Base
{
    public T6_7_14()
    {
        TableName =
            $"{Sp130LocalizationDictionary.Т6_7П_14.GetLocalizedString()}";
        Description =
            $"{Sp130LocalizationDictionary.Учебно_производственныхМастерскихПрофессионально_техническихУчилищ_ОбщеобразовательныхШкол_СпециальныхУчебныхЗаведений
                .GetLocalizedString()}";
        FileName = "T6_7_14.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_7_14;
}

public class T6_7_15 : T6_7Base
{
    public T6_7_15()
    {
        TableName =
            $"{Sp130LocalizationDictionary.Т6_7П_15.GetLocalizedString()}";
        Description =
            $"{Sp130LocalizationDictionary.ТехнологическогоОборудованияПарикмахерских_Ателье_Мастерских_КомбинатовБытовогоОбслуживания_ПредприятийТорговли_МедицинскихКабинетов
                .GetLocalizedString()}";
        FileName = "T6_7_15.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_7_15;
}

public class T6_7_16 : T6_7Base
{
    public T6_7_16()
    {
        TableName =
            $"{Sp130LocalizationDictionary.Т6_7П_16.GetLocalizedString()}";
        Description =
            $"{Sp130LocalizationDictionary.ТехнологическогоОборудованияФабрикХимчисткиИПрачечных
                .GetLocalizedString()}";
        FileName = "T6_7_16.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_7_16;
}

public class T6_7_17 : T6_7Base
{
    public T6_7_17()
    {
        TableName =
            $"{Sp130LocalizationDictionary.Т6_7П_17.GetLocalizedString()}";
        // Unlike the other four, this Description fits on one line, but it is still a single
        // localized entry wrapped in an interpolated string.
        Description =
            $"{Sp130LocalizationDictionary.Руко_ИПолотенцесушителей.GetLocalizedString()}";
        FileName = "T6_7_17.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_7_17;
}
