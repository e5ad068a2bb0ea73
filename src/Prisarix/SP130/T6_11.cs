/*
 * Defines five double-keyed lookup tables that share one record type and an abstract base. The
 * record exposes the inherited argument and value as columns 1 and 2. The base sets IsInterpolate
 * to false for every subclass. Each subclass then supplies only a localized description and name,
 * its own XML file name and its SpTableEnum tag. Nothing here overrides ToString, unlike
 * T6_10Base.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SP130;

public class T6_11Record : ArgValRecord<double, double>
{
  [ColumnInfo( Name = "Отношение расчетной нагрузки освещения к силовой, %", Text = Sp130LocalizationDictionary.ОтношениеРасчетнойНагрузкиОсвещенияКСиловой__, Width = 8, ColumnNumber = 1)]
  public double Arg
  {
    get => Argument;
    set => Argument = value;
  }

  [ColumnInfo( Name = "Удельная расчетная нагрузка электроприемников квартир жилых зданий, кВт/квартиру", Text = Sp130LocalizationDictionary.УдельнаяРасчетнаяНагрузкаЭлектроприемниковКвартирЖилыхЗданий_КВт_квартиру,
     Width = 8, ColumnNumber = 2)]
  public double Value
  {
    get => ArgValue;
    set => ArgValue = value;
  }
}

/// <summary>
/// Abstract, so only the concrete subclasses below can be created. Their constructors run after
/// this one, so IsInterpolate is already set when the names and the file are assigned.
/// </summary>
public abstract class T6_11Base : RangeDoubleTable<T6_11Record>
{
  protected T6_11Base()
  {
    IsInterpolate = false;
  }
}

public class T6_11_1 : T6_11Base
{
  public T6_11_1()
  {
    Description = Sp130LocalizationDictionary.Т6_11П_1_безКондиц__ПредприятияТорговли_ОбщественногоПитанияИГостиниц.GetLocalizedString();
    TableName   = Sp130LocalizationDictionary.Т6_11П_1_безКондиц_.GetLocalizedString();
    FileName    = "T6_11_1.xml";
  }

  public override SpTableEnum SpTable => SpTableEnum.SP_T_6_11_1;
}

/// <summary>
/// A separate variant of T6_11_1 with its own file, texts and enum value, so either set of data can
/// be chosen on its own.
/// </summary>
public class T6_11_1_Cond : T6_11Base
{
  public T6_11_1_Cond()
  {
    Description = Sp130LocalizationDictionary.Т6_11П_1_сКондиц__ПредприятияТорговли_ОбщественногоПитанияИГостиниц_сКондиционированиемВоздуха_.GetLocalizedString();
    TableName   = Sp130LocalizationDictionary.Т6_11П_1_сКондиц_.GetLocalizedString();
    FileName    = "T6_11_1_cond.xml";
  }

  public override SpTableEnum SpTable => SpTableEnum.SP_T_6_11_1_COND;
}

public class T6_11_2 : T6_11Base
{
  public T6_11_2()
  {
    Description = Sp130LocalizationDictionary.Т6_11П_2_ОбщеобразовательныеШколы_СпециальныеУчебныеЗаведенияИПрофтехучилища.GetLocalizedString();
    TableName   = Sp130LocalizationDictionary.Т6_11П_2.GetLocalizedString();
    FileName    = "T6_11_2.xml";
  }

  public override SpTableEnum SpTable => SpTableEnum.SP_T_6_11_2;
}

public class T6_11_3 : T6_11Base
{
  public T6_11_3()
  {
    Description = Sp130LocalizationDictionary.Т6_11П_3_ДетскиеЯсли_сады.GetLocalizedString();
    TableName   = Sp130LocalizationDictionary.Т6_11П_3.GetLocalizedString();
    FileName    = "T6_11_3.xml";
  }

  public override SpTableEnum SpTable => SpTableEnum.SP_T_6_11_3;
}

/// <summary>
/// As with the other subclasses, only the texts, the file name and the enum tag set this one apart.
/// </summary>
public class T6_11_4 : T6_11Base
{
  public T6_11_4()
  {
    Description = Sp130LocalizationDictionary.Т6_11П_4_Ателье_КомбинатыБытовогоОбслуживания_ХимчисткиСПрачечнымиСамообслуживанияИПарикмахерские.GetLocalizedString();
    TableName   = Sp130LocalizationDictionary.Т6_11П_4.GetLocalizedString();
    FileName    = "T6_11_4.xml";
  }

  public override SpTableEnum SpTable => SpTableEnum.SP_T_6_11_4;
}
