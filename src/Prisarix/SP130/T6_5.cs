/*
 * Declares an integer-keyed table of double coefficients. The record maps the inherited argument
 * and value to two columns. P6_5 sets its localized texts, XML file and enum tag, and sets
 * IsInterpolate to true.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SP130
{
  public class P6_5Record
    : ArgValRecord<int, double>
  {
    [ColumnInfo(Name = "Кол-во плит", Text = Sp130LocalizationDictionary.Кол_воПлит, Width = 8, ColumnNumber = 1)]
    public int Arg
    {
      get => Argument;
      set => Argument = value;
    }

    [ColumnInfo(Name = "Кс.пл. коэффициент спроса", Text = Sp130LocalizationDictionary.Кс_пл_КоэффициентСпроса, Width = 8, ColumnNumber = 2)]
    public double Value
    {
      get => ArgValue;
      set => ArgValue = value;
    }
  }

  public class P6_5
    : RangeIntDoubleTable<P6_5Record>
  {
    public P6_5()
    {
      Description         = Sp130LocalizationDictionary.КоэффициентСпросаДляПлитСЧетырьмяКонфорками_ВЗависимостиОтЧислаПлит.GetLocalizedString();
      TableName           = Sp130LocalizationDictionary.П6_5.GetLocalizedString();
      // True here, while P6_4 and the T6_10 tables set it to false.
      IsInterpolate       = true;
      FileName = "P6_5.xml";
    }

    /// <summary>
    /// Returns the localized table name, so the object's string form is that name.
    /// </summary>
    public override string ToString()
    {
      return TableName;
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_P_6_5;
  }
}
