/*
 * Represents one row of a user table that maps an installed power to a demand coefficient. It
 * exposes the base record's Argument and ArgValue as the Arg and Value properties, which the
 * attributes show as columns 1 and 2 of the table editor.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.SP130.Tables;

/// <summary>
/// One row of a user table keyed by installed power in kW, mapped to a demand coefficient.
/// </summary>
public sealed class TUserKcPowerRecord : ArgValRecord<double, double>
{
    [Property(Name = "Установленная мощность, кВт",
        Text = Sp130LocalizationDictionary.УстановленнаяМощность_КВт)]
    [ColumnInfo(Name = "Количество электоприемников",
        Text = Sp130LocalizationDictionary.УстановленнаяМощность_КВт, Width = 8, ColumnNumber = 1)]
    [PropertyOrder(0)]
    public double Arg
    {
        get
        {
            // Arg has no storage of its own, so editing it changes the row's lookup key.
            return Argument;
        }
        set
        {
            Argument = value;
        }
    }

    [Property(Name = "Коэффициент спроса", Text = Sp130LocalizationDictionary.КоэффициентСпроса)]
    [ColumnInfo(Name = "Коэффициент спроса",
        Text = Sp130LocalizationDictionary.КоэффициентСпроса, Width = 8, ColumnNumber = 2)]
    [PropertyOrder(1)]
    public double Value
    {
        get
        {
            // Value has no storage of its own and is the coefficient stored for this row.
            return ArgValue;
        }
        set
        {
            ArgValue = value;
        }
    }
}
