/*
 * Defines two integer-keyed tables that share a record type and an abstract base. The base sets
 * IsInterpolate to false and makes ToString return TableName. Each subclass supplies its own
 * localized name and description, its XML file and its enum tag.
 */
using JetBrains.Annotations;
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SP130;

public class P6_10Record : ArgValRecord<int, double>
{
  /// <summary>
  /// Column 1 holds the integer argument and column 2 the double value; both forward to the
  /// inherited fields.
  /// </summary>
  [ColumnInfo(Name = "Кол-во посудомоечных машин", Text = Sp130LocalizationDictionary.Кол_воПосудомоечныхМашин, Width = 8, ColumnNumber = 1)]
  public int Arg
  {
    get => Argument;
    set => Argument = value;
  }

  [ColumnInfo(Name = "Коэффициент спроса кс.", Text = Sp130LocalizationDictionary.КоэффициентСпросаКс_, Width = 8, ColumnNumber = 2)]
  public double Value
  {
    get => ArgValue;
    set => ArgValue = value;
  }
}

public abstract class T6_10Base : RangeIntDoubleTable<P6_10Record>
{
  protected T6_10Base()
  {
    IsInterpolate = false;
  }


  public override string ToString()
  {
    return TableName;
  }
}

/// <summary>
/// Differs from T6_10_2 only in its localized texts, its file name and its SpTable value.
/// </summary>
public class T6_10_1 : T6_10Base
{
  public T6_10_1()
  {
    TableName   = Sp130LocalizationDictionary.Т6_10П_1.GetLocalizedString();
    Description = Sp130LocalizationDictionary.КоэффициентСпросаПосудомоечныхМашин_дляХолоднойВоды_.GetLocalizedString();
    FileName = "P6_10_1.xml";
  }

  public override SpTableEnum SpTable => SpTableEnum.SP_T_6_10_1;
}

public class T6_10_2 : T6_10Base
{
  public T6_10_2()
  {
    Description = Sp130LocalizationDictionary.КоэффициентСпросаПосудомоечныхМашин_дляГорячейВоды_.GetLocalizedString();
    TableName   = Sp130LocalizationDictionary.Т6_10П_2.GetLocalizedString();
    FileName    = "P6_10_2.xml";
  }

  public override SpTableEnum SpTable => SpTableEnum.SP_T_6_10_2;
}
