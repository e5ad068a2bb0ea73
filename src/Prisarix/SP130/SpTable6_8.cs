/*
 * Defines the row type and the table for the coefficient lookup. T6_8Record exposes the base
 * argument and value as an int count column and a double Kc column. T6_8 holds those records in a
 * RangeIntDoubleTable, turns on interpolation and loads from its own XML file.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

// ReSharper disable InconsistentNaming

namespace Prisarix.SP130;

public class T6_8Record : ArgValRecord<int, double>
{
    /// <summary>
    /// Name holds the literal Russian heading and Text the matching localization key. ColumnNumber
    /// 1 and 2 place the count before the Kc.
    /// </summary>
    [ColumnInfo(
        Name = "Количество электроприемников теплового оборудования предприятий общественного питания и пищеблоков",
        Text = Sp130LocalizationDictionary.КоличествоЭлектроприемниковТепловогоОборудованияПредприятийОбщественногоПитанияИПищеблоков,
        Width = 8,
        ColumnNumber = 1)]
    public int Arg
    {
        get => Argument;
        set => Argument = value;
    }

    [ColumnInfo(Name = "Кс для технологического оборудования",
        Text = Sp130LocalizationDictionary.КсДляТехнологическогоОборудования,
        Width = 8,
        ColumnNumber = 2)]
    public double Value
    {
        get => ArgValue;
        set => ArgValue = value;
    }
}

public class T6_8 : RangeIntDoubleTable<T6_8Record>
{
    public T6_8()
    {
        Description =
            $"{Sp130LocalizationDictionary.Т6_8КсТехнологическогоОборудования_тепловое_Механическое_МелкоеХолодильноеОборудованиеАТакжеЛифтыИПодъёмники_.GetLocalizedString()}";
        // TableName is a fixed literal here, not a localized entry like Description. ToString
        // returns it.
        TableName = "Т7.9";
        IsInterpolate = true;
        FileName = "T6_8.xml";
    }

    public override string ToString()
    {
        return TableName;
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_8;
}
