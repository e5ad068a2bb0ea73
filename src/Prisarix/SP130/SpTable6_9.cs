/*
 * Builds a family of lookup tables that share one record shape, an int count argument and a double
 * Kc value. T6_9 derives straight from RangeIntDoubleTable and implements ICaeAllowEmptyTable. The
 * five numbered tables go through T6_9Base instead, whose constructor turns on interpolation and
 * whose ToString returns TableName. Each numbered subclass then sets its localized name,
 * description and XML file, and returns its own SpTableEnum member.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SP130;

public class T6_9Record : ArgValRecord<int, double>
{
    [ColumnInfo(Name = "число электроприемников",
        Text = Sp130LocalizationDictionary.ЧислоЭлектроприемников,
        Width = 8,
        ColumnNumber = 1)]
    public int Arg
    {
        get => Argument;
        set => Argument = value;
    }

    [ColumnInfo(Name = "Кс", Text = Sp130LocalizationDictionary.Кс, Width = 8,
        ColumnNumber = 2)]
    public double Value
    {
        get => ArgValue;
        set => ArgValue = value;
    }
}

/// <summary>
/// Because this class skips T6_9Base, it never sets IsInterpolate and does not override ToString,
/// so both stay as RangeIntDoubleTable leaves them.
/// </summary>
public class T6_9 : RangeIntDoubleTable<T6_9Record>, ICaeAllowEmptyTable
{
    public T6_9()
    {
        // Both TableName and Description come from the same Т6_9 entry, so they show the same
        // text.
        TableName = $"{Sp130LocalizationDictionary.Т6_9.GetLocalizedString()}";
        Description =
            $"{Sp130LocalizationDictionary.Т6_9.GetLocalizedString()}";
        FileName = "T6_9.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T6_9;
}

/// <summary>
/// This is the shared base of T6_9_1 to T6_9_5. It holds only the interpolation setting and
/// ToString, and leaves names, files and SpTable to each subclass.
/// </summary>
public abstract class T6_9Base : RangeIntDoubleTable<T6_9Record>
{
    protected T6_9Base()
    {
        // The protected constructor runs before each subclass constructor body, so interpolation
        // is already on when the subclass fills in its names.
        IsInterpolate = true;
    }

    public override string ToString()
    {
        // This returns the localized TableName the subclass set, such as the Т6_9П_1 entry for
        // T6_9_1.
        return TableName;
    }
}

public class T6_9_1 : T6_9Base
{
    public T6_9_1()
    {
        TableName = $"{Sp130LocalizationDictionary.Т6_9П_1.GetLocalizedString()}";
        Description =
            $"{Sp130LocalizationDictionary.Т6_9П_1_100_85__.GetLocalizedString()}";
        // The suffix in the file name matches the one in the description key. The other four
        // tables follow the same pattern.
        FileName = "T6_9_1_100-85.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_9_1;
}

public class T6_9_2 : T6_9Base
{
    public T6_9_2()
    {
        TableName = $"{Sp130LocalizationDictionary.Т6_9П_2.GetLocalizedString()}";
        Description =
            $"{Sp130LocalizationDictionary.Т6_9П_2_84_75__.GetLocalizedString()}";
        FileName = "T6_9_2_84-75.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_9_2;
}

public class T6_9_3 : T6_9Base
{
    public T6_9_3()
    {
        TableName = $"{Sp130LocalizationDictionary.Т6_9П_3.GetLocalizedString()}";
        Description =
            $"{Sp130LocalizationDictionary.Т6_9П_3_74_50__.GetLocalizedString()}";
        FileName = "T6_9_3_74-50.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_9_3;
}

public class T6_9_4 : T6_9Base
{
    public T6_9_4()
    {
        TableName = $"{Sp130LocalizationDictionary.Т6_9П_4.GetLocalizedString()}";
        Description =
            $"{Sp130LocalizationDictionary.Т6_9П_4_49_25__.GetLocalizedString()}";
        FileName = "T6_9_4_49-25.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_9_4;
}

public class T6_9_5 : T6_9Base
{
    public T6_9_5()
    {
        TableName = $"{Sp130LocalizationDictionary.Т6_9П_5.GetLocalizedString()}";
        Description =
            $"{Sp130LocalizationDictionary.Т6_9П_4_24_0__.GetLocalizedString()}";
        FileName = "T6_9_5_24-0.xml";
    }

    /// <summary>
    /// This is the last of the five distinct enum members returned by the numbered T6_9 tables.
    /// </summary>
    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_9_5;
}
