/*
 * Turns one Excel cell into a value for a data field whose type is a primitive, an enum, double or
 * bool, and puts a user-set DefaultValue in place of empty cells. GetValue reads the cell text
 * once and picks a conversion by the field's property type. It returns true only when that
 * conversion produced a non-null value.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Data.Localization;
using Prisarix.Design;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Utils;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies;

[ExcelImportStrategy]
internal sealed class DefaultPrimitiveValueStrategy<T> : IColumnImportStrategy
{
  public string StrategyName => LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.ПроставитьЗначениеПоУмолчанию);

  public string StrategyDescription =>
    LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.УстанавливаетЗначениеПоУмолчанию_ЕслиЗначениеНеОпределенноВXLSX);

  public bool IsCustomisable => true;

  public Control CustomiseControl => null;

  /// <summary>
  /// Saved with the profile and edited in the property grid. It is used only when the cell is
  /// empty.
  /// </summary>
  [Serialize]
  [Property(Text = DataBaseLocalizationDictionary.ЗначениеПоУмолчаниюДляПоля, Category = DataBaseLocalizationDictionary.ПараметрыСтратегии)]
  public T DefaultValue { get; set; }

  /// <summary>
  /// Nothing to prepare here, because DefaultValue comes from saved settings.
  /// </summary>
  public void InitializeStrategy(ColumnDataFieldImportProfile column, IImportProfileBase importProfileBase)
  {
  }

  public bool GetValue(IColumnImportStrategyParams strategyParams, out object value)
  {
    Type valueType = strategyParams.DataField.PropertyType;

    string strValue = strategyParams.Row.GetValueForColumn(strategyParams.ColumnIndex);
    value = null;
    if (string.IsNullOrEmpty(strValue))
    {
      // The default applies only when the field type is exactly T. For example, with T = int and a
      // field of type int?, value stays null and GetValue returns false.
      if (valueType == typeof(T))
      {
        value = DefaultValue;
      }
    }
    else if (valueType.IsEnum)
    {
      value = EnumManager.GetValueForString(valueType, strValue);
    }
    else if (valueType == typeof(double))
    {
      value = Converter.ToDouble((string)strategyParams.Row.GetValueForColumn(strategyParams.ColumnIndex));
    }
    else if (valueType == typeof(bool))
    {
      // BoolConverter accepts "true" or "false" in any letter case. Text such as "1" or "yes"
      // throws instead of giving null.
      value = new BoolConverter().ConvertFromString(strValue);
    }
    else
    {
      // Throws when the text can't be parsed into the target type, for example "abc" for int.
      value = Convert.ChangeType(strValue, valueType);
    }

    // A boxed value-type default, such as 0 for int, is not null and so counts as success. A null
    // default for a reference T does not.
    return value != null;
  }

  public object ConvertBack(object oldValue) => oldValue;

  public bool HasError => false;
  public string ErrorDescription => string.Empty;
}
