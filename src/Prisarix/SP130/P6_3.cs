/*
 * Declares one lookup table keyed by a double argument. P6_3Record exposes the inherited Argument
 * and ArgValue as two displayed columns. The P6_3 constructor sets the table's localized name and
 * description, its backing XML file and its enum tag.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SP130
{
  public class P6_3Record : ArgValRecord<double, double>
  {
    /// <summary>
    /// ColumnNumber fixes the column order, with 1 for the argument and 2 for the value; both
    /// properties only forward to the inherited fields.
    /// </summary>
    [ColumnInfo( Name = "Установленная мощность светильников, кВт", Text= Sp130LocalizationDictionary.УстановленнаяМощностьСветильников_КВт, Width = 8, ColumnNumber = 1)]
    public double Arg
    {
      get => Argument;
      set => Argument = value;
    }

    [ColumnInfo( Name = "Коэффициент спроса", Text = Sp130LocalizationDictionary.КоэффициентСпроса, Width = 8, ColumnNumber = 2)]
    public double Value
    {
      get => ArgValue;
      set => ArgValue = value;
    }
  }

  public class P6_3 : RangeDoubleTable<P6_3Record>
  {
    /// <summary>
    /// Unlike NotAssignedTable, this class has a public constructor, so each call builds a separate
    /// instance with the same settings.
    /// </summary>
    public P6_3()
    {
      TableName                                                                       = Sp130LocalizationDictionary.П6_3.GetLocalizedString();
      Description                                                                     = Sp130LocalizationDictionary.КоэффициентСпросаОбщегоОсвещенияОбщежитийКоридорногоТипаВЗависимостиОтУстановленнойМощностиСветильников.GetLocalizedString();
      IsInterpolate                                                                   = false;
      FileName = "p6_3.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_P_6_3;
  }
}
