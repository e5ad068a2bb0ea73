using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SP130
{
  /// <summary>
  /// The argument is the number of flats, and the value is the specific design load in kW per flat.
  /// </summary>
  public class T6_1Record : ArgValRecord<int, double>
  {
    [ColumnInfo(Name = "Количество квартир", Text = Sp130LocalizationDictionary.КоличествоКвартир, Width = 8, ColumnNumber = 1)]
    public int Arg
    {
      get => Argument;
      set => Argument = value;
    }

    [ColumnInfo(Name = "Удельная расчетная нагрузка электроприемников квартир жилых зданий, кВт/квартиру", 
       Text = Sp130LocalizationDictionary.УдельнаяРасчетнаяНагрузкаЭлектроприемниковКвартирЖилыхЗданий_КВт_квартиру, Width = 8, ColumnNumber = 2)]
    public double Value
    {
      get => ArgValue;
      set => ArgValue = value;
    }
  }

  /// <summary>
  /// Shared base for the per-flat specific load tables; all of them interpolate by flat count and
  /// expose themselves as IRangeIntTable.
  /// </summary>
  public abstract class T6_1Base
    : RangeIntDoubleTable<T6_1Record>
      , IRangeIntTable
  {
    protected T6_1Base()
    {
      // Interpolation is set here for every derived table, so a subclass that needs stepped lookup
      // must set IsInterpolate to false in its own constructor.
      IsInterpolate = true;
    }
  }

  /// <summary>
  /// Удельная расчетная нагрузка электроприемников квартир жилых зданий, с плитами на природном газе, кВт/квартиру
  /// </summary>
  public class T6_1_1 : T6_1Base
  {
    /// <summary>
    /// The data file name must match a file supplied with the library, and the SpTable value
    /// identifies this table elsewhere.
    /// </summary>
    public T6_1_1()
    {
      Description  = Sp130LocalizationDictionary.УдельнаяРасчетнаяЭл_аяНагрузкаЭлектроприемниковКвартирЖилыхЗданийСПлитамиНаПриродномГазе.GetLocalizedString();
      TableName    = Sp130LocalizationDictionary.Т6_1П_1.GetLocalizedString();
      FileName     = "T6_1_1.xml";
    }
    public override SpTableEnum SpTable  => SpTableEnum.SP_T_6_1_1;
  }

  /// <summary>
  /// Удельная расчетная нагрузка электроприемников квартир жилых зданий, с плитами на сжиженном газе (в том числе при групповых установках) и на твердом топливе, кВт/квартиру
  /// </summary>
  public class T6_1_2 : T6_1Base
  {
    public T6_1_2()
    {
      Description  = Sp130LocalizationDictionary.УдельнаяРасчетнаяЭл_аяНагрузкаЭлектроприемниковКвартирЖилыхЗданийСПлитамиНаСжиженномГазе_вТомЧислеПриГрупповыхУстановкахИНаТвердомТопливе_.GetLocalizedString();
      TableName    = Sp130LocalizationDictionary.Т6_1П_2.GetLocalizedString();
      FileName     = "T6_1_2.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_1_2;
  }

  /// <summary>
  /// Удельная расчетная нагрузка электроприемников квартир жилых зданий, с электрическими плитами мощностью 8,5 кВт, кВт/квартиру
  /// </summary>
  public class T6_1_3 : T6_1Base
  {
    public T6_1_3()
    {
      Description  = Sp130LocalizationDictionary.УдельнаяРасчетнаяЭл_аяНагрузкаЭлектроприемниковКвартирЖилыхЗданийСЭлектрическимиПлитамиМощностью8_5КВт.GetLocalizedString();
      TableName    = Sp130LocalizationDictionary.Т6_1П_3.GetLocalizedString();
      FileName     = "T6_1_3.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_1_3;
  }

  /// <summary>
  /// Удельная расчетная нагрузка электроприемников  летних домов на участках садовых товариществ, кВт/квартиру
  /// </summary>
  public class T6_1_4 : T6_1Base
  {
    public T6_1_4()
    {
      Description = Sp130LocalizationDictionary.УдельнаяРасчетнаяЭл_аяНагрузкаЛетнихДомовНаУчасткахСадовыхТовариществ.GetLocalizedString();
      TableName   = Sp130LocalizationDictionary.Т6_1П_4.GetLocalizedString();
      FileName    = "T6_1_4.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_6_1_4;
  }

  #region P.7.1.A.1 - КР Калькулированная электрическая нагрузка в квартире с плиткой на природном газе для Москвы

  /// <summary>
  /// Калькулированная электрическая нагрузка в квартире с плиткой на природном газе для Москвы
  /// </summary>
  public class T7_1a_1 : T6_1Base
  {
    /// <summary>
    /// Калькулированная электрическая нагрузка в квартире с плиткой на природном газе для Москвы
    /// </summary>
    public T7_1a_1()
    {
      // The Moscow tables reuse the flat-count record and interpolation from T6_1Base; only the
      // name, description, file and enum differ.
      Description = Sp130LocalizationDictionary.CalculatedElectricalLoadInApartmentsWithNaturalGasStovsForMoscow.GetLocalizedString();
      TableName   = Sp130LocalizationDictionary.T7_1aP_1.GetLocalizedString();
      FileName    = "T7_1a_1.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_7_1_A_1;
  }

  /// <summary>
  /// Калькулированная электрическая нагрузка в квартире с электроплитой для Москвы
  /// </summary>
  public class T7_1a_2 : T6_1Base
  {
    /// <summary>
    /// Калькулированная электрическая нагрузка в квартире с электроплитой для Москвы
    /// </summary>
    public T7_1a_2()
    {
      Description = Sp130LocalizationDictionary.CalculatedElectricalLoadInApartmentsWithElectricalStovsForMoscow.GetLocalizedString();
      TableName   = Sp130LocalizationDictionary.T7_1aP_2.GetLocalizedString();
      FileName    = "T7_1a_2.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_7_1_A_2;
  }

  #endregion

    #region P.7.1.A.1.1 - КР Калькулированная электрическая нагрузка в квартире с плиткой на природном газе для Питера

    /// <summary>
    /// Калькулированная электрическая нагрузка в квартире с плиткой на природном газе для Петербурга
    /// </summary>
    public class T7_1a_1_1 : T6_1Base
  {
    /// <summary>
    /// Калькулированная электрическая нагрузка в квартире с плиткой на природном газе для Питера
    /// </summary>
    public T7_1a_1_1()
    {
      // The Saint Petersburg variants follow the same pattern as the Moscow ones, with their own
      // files and enum values.
      Description = Sp130LocalizationDictionary.CalculatedElectricalLoadInApartmentsWithNaturalGasStovsForSaintPetersburg.GetLocalizedString();
      TableName   = Sp130LocalizationDictionary.T7_1a_1P_1.GetLocalizedString();
      FileName    = "T7_1a_1_1.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_7_1_A_1_1;
  }

  /// <summary>
  /// Калькулированная электрическая нагрузка в квартире с электроплитой для Петербурга
  /// </summary>
  public class T7_1a_1_2 : T6_1Base
  {
    /// <summary>
    /// Калькулированная электрическая нагрузка в квартире с электроплитой для Петербурга
    /// </summary>
    public T7_1a_1_2()
    {
      Description = Sp130LocalizationDictionary.CalculatedElectricalLoadInApartmentsWithElectricalStovsForSaintPetersburg.GetLocalizedString();
      TableName   = Sp130LocalizationDictionary.T7_1a_1P_2.GetLocalizedString();
      FileName    = "T7_1a_1_2.xml";
    }

    public override SpTableEnum SpTable => SpTableEnum.SP_T_7_1_A_1_2;
  }

  #endregion
}
