/*
 * Record pairing an integer argument with a double demand coefficient. Arg and Value only read and
 * write the base Argument and ArgValue. Their attributes supply the property-grid labels and the
 * editor columns: Arg in column 1 and Value in column 2, both 8 wide.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.SP130.Tables;

public sealed class TUserKcRecord : ArgValRecord<int, double>
{
    [Property(Name = "Количество электоприемников",
        Text = Sp130LocalizationDictionary.КоличествоЭлектоприемников)]
    [ColumnInfo(Name = "Количество электоприемников",
        Text = Sp130LocalizationDictionary.КоличествоЭлектоприемников, Width = 8, ColumnNumber = 1)]
    [PropertyOrder(0)]
    public int Arg
    {
        get
        {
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
            return ArgValue;
        }
        set
        {
            ArgValue = value;
        }
    }

}
