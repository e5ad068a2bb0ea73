/*
 * Declares a lookup table whose argument is an integer count and whose value is a double. The
 * record maps the inherited fields to two columns. The table sets its name, description, XML file
 * and enum tag, with IsInterpolate set to false.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SP130
{
  /// <summary>
  /// The int first type argument, where P6_3Record uses double, matches the RangeIntDoubleTable
  /// base that P6_4 uses below.
  /// </summary>
  public class P6_4Record : ArgValRecord<int, double>
  {
    [ColumnInfo(Name = "Число розеток", Text =Sp130LocalizationDictionary.ЧислоРозеток, Width = 8, ColumnNumber = 1)]
    public int Arg
    {
      get => Argument;
      set => Argument = value;
    }

    [ColumnInfo(Name = "Коэффициент одновременности", Text = Sp130LocalizationDictionary.КоэффициентОдновременности, Width = 8, ColumnNumber = 2)]
    public double Value
    {
      get => ArgValue;
      set => ArgValue = value;
    }
  }

  public class P6_4 : RangeIntDoubleTable<P6_4Record>
  {
    public P6_4()
    {
      Description         = Sp130LocalizationDictionary.П6_4КоэффициентОдновремменостиДляСетиРозеток_ОпределяемыйВЗависимостиОтЧислаРозетокДляОбщежитийКоридорногоТипа.GetLocalizedString();
      TableName           = Sp130LocalizationDictionary.П6_4.GetLocalizedString();
      FileName = "P6_4.xml";
      IsInterpolate       = false;
    }

    public override string ToString()
    {
      return TableName;
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_P_6_4;
  }
}
