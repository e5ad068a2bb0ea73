/*
 * Maps each distinct text found in an Excel column to a value of enum T. When bound to a column
 * profile, the strategy collects the column's values. Each text is paired with the enum member
 * whose string matches it; otherwise it gets a fallback default and is flagged as missing.
 * BuildItemType rebuilds the property-grid description, one row per pair, whenever the list
 * changes or CustomiseControl is read. GetValue looks up the cell text in the pairs before falling
 * back to EnumManager, and ConvertBack maps a value back to its text. HasError stays true while
 * any pair is still flagged missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Controls;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Data.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies;

[ExcelImportStrategy]
[PropertyGridMenuProvider(typeof(EnumImportStrategyMenu))]
internal class EnumImportStrategy<T> : ItemComposite, IColumnImportStrategy, IItemObject, IAddNewItem
{
  /// <summary>
  /// One mapping from Excel text to enum value. Setting Value, including through the constructor,
  /// clears MissingEnumPair, so code that wants the flag set must assign it afterwards.
  /// </summary>
  public sealed class ExcelEnumPair
  {
    private T _value;

    public ExcelEnumPair()
    {
    }

    public ExcelEnumPair(string key, T value)
    {
      Key = key;
      Value = value;
    }

    [Serialize]
    public string Key { get; set; }

    [Serialize]
    public T Value
    {
      get => _value;
      set
      {
        _value = value;
        MissingEnumPair = false;
      }
    }

    public bool MissingEnumPair { get; set; }
  }


  [Serialize]
  public List<ExcelEnumPair> ExcelEnumValues { get; set; } = new();

  /// <summary>
  /// Set by InitializeStrategy through the ColumnDataFieldImportProfile setter.
  /// </summary>
  private ColumnDataFieldImportProfile _columnDataFieldImportProfile;

  private T _defaultValue;

  public IItemType ItemType { get; private set; }

  /// <summary>
  /// Creates a fresh ItemType each time so the grid sees the current list. Each row wraps the pair
  /// object itself, so edits in the grid write straight into ExcelEnumValues.
  /// </summary>
  private void BuildItemType()
  {
    ItemType = new EnumImportSettingsItemType<T>();

    foreach (ExcelEnumPair excelEnumPair in ExcelEnumValues)
    {
      ItemType.ItemPropertes.Add(new ExcelImportSettingsItemProperty<T>(excelEnumPair));
    }
  }

  /// <summary>
  /// Does not check for duplicates itself; the menu validates the name through CheckNewFileValue
  /// first.
  /// </summary>
  void IAddNewItem.AddNewPair(string name)
  {
    // MissingEnumPair must come after Value in this initializer, because the Value setter resets
    // the flag to false.
    ExcelEnumValues.Add(new ExcelEnumPair
    {
      Key = name,
      Value = DefaultValue,
      MissingEnumPair = true
    });
    BuildItemType();
  }

  /// <summary>
  /// Keys are compared with ==, which is ordinal and case-sensitive, so "Red" and "red" can both be
  /// added.
  /// </summary>
  bool IAddNewItem.CheckNewFileValue(string value)
  {
    if (ExcelEnumValues.Any(v => v.Key == value))
    {
      CwPlatform.ResolveNotNull<IMessageBox>().Show(LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(
          DataBaseLocalizationDictionary.ВыбранноеЗначениеУжеПрисутствуетВШаблоне),
        LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(
          DataBaseLocalizationDictionary.ОшибкаДобавлениеЗначения),
        MessageBoxButton.OK, MessageBoxImage.Error);
      return false;
    }

    return true;
  }

  void IAddNewItem.RemovePair(string name)
  {
    // Removes only the first pair with this key. If no pair matches, the list and ItemType are
    // left unchanged.
    ExcelEnumPair founded = ExcelEnumValues.FirstOrDefault(v => v.Key == name);
    if (founded == null)
    {
      return;
    }

    ExcelEnumValues.Remove(founded);
    BuildItemType();
  }

  public void SaveObject(object objectToSave)
  {
  }

  public object Object => this;

  public void StopUpdate()
  {
  }

  public void BeginUpdate()
  {
  }

  public string StrategyName => LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.ВыборЗначенияПеречислений);

  public string StrategyDescription =>
    LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.ПозволяетВыбратьСоответствиеЗначенийИзXLSXЗначениямПеречисленийБД);

  public bool IsCustomisable => true;

  /// <summary>
  /// Reading this property rebuilds ItemType as a side effect, even though it returns null.
  /// </summary>
  public Control CustomiseControl
  {
    get
    {
      BuildItemType();
      return null;
    }
  }

  private ColumnDataFieldImportProfile ColumnDataFieldImportProfile
  {
    get => _columnDataFieldImportProfile;
    set
    {
      _columnDataFieldImportProfile = value;

      // When the profile's Column changes, all pairs, including manual mappings, are discarded and
      // rebuilt from the new column's values. A new handler is attached on every assignment.
      _columnDataFieldImportProfile.PropertyChanged += (sender, e) =>
      {
        if (e.PropertyName == nameof(ColumnDataFieldImportProfile.Column))
        {
          ExcelEnumValues.Clear();
          InitializeValues();
          BuildItemType();
        }
      };

      // Runs without clearing first, so pairs that already exist are kept and only new keys are
      // added.
      InitializeValues();
    }
  }

  /// <summary>
  /// If the current default has no string form, for example a member mapped to an empty string,
  /// this uses the first member in GetEnumValues order that has a non-empty string. First throws if
  /// no member has one.
  /// </summary>
  private T DefaultValue
  {
    get
    {
      if (string.IsNullOrEmpty(EnumManager.GetStringValue(_defaultValue)))
      {
        _defaultValue = typeof(T).GetEnumValues().Cast<T>().First(curValue => !string.IsNullOrEmpty(EnumManager.GetStringValue(curValue)));
      }

      return _defaultValue;
    }
  }


  /// <summary>
  /// Texts already present as keys are skipped, so duplicate cells yield one pair. Texts
  /// EnumManager can't resolve get DefaultValue and are flagged missing.
  /// </summary>
  private void InitializeValues()
  {
    foreach (string excelValue in ColumnDataFieldImportProfile.Column.Values)
    {
      if (ExcelEnumValues.Any(excelEnumValue => excelValue == excelEnumValue.Key))
      {
        continue;
      }

      object enumValue = EnumManager.GetValueForString(typeof(T), excelValue);
      if (enumValue == null)
      {
        ExcelEnumValues.Add(new ExcelEnumPair(excelValue, DefaultValue) { MissingEnumPair = true });
      }
      else
      {
        ExcelEnumValues.Add(new ExcelEnumPair(excelValue, (T)enumValue) { MissingEnumPair = false });
      }
    }
  }

  public void InitializeStrategy(ColumnDataFieldImportProfile column, IImportProfileBase importProfileBase)
  {
    ColumnDataFieldImportProfile = column;
  }

  public virtual bool GetValue(IColumnImportStrategyParams strategyParams, out object value)
  {
    string strVal = strategyParams.Row.GetValueForColumn(strategyParams.ColumnIndex);
    // An exact key match wins over parsing, so a manual mapping overrides the enum's own string.
    // If nothing matches and the text doesn't parse, GetValue returns false.
    ExcelEnumPair foundedItem = ExcelEnumValues.Find(excelEnumValue => strVal == excelEnumValue.Key);
    if (foundedItem != null)
    {
      value = foundedItem.Value;
      return true;
    }

    value = EnumManager.GetValueForString(typeof(T), strVal);
    return value != null;
  }

  public virtual object ConvertBack(object oldValue)
  {
    // If several keys map to the same value, the first pair in the list supplies the text.
    ExcelEnumPair foundedItem = ExcelEnumValues.Find(excelEnumValue => oldValue.Equals(excelEnumValue.Value));

    return (foundedItem == null) ? EnumManager.GetStringValue(oldValue.GetType(), oldValue, true) : foundedItem.Key;
  }

  /// <summary>
  /// An error is reported until every flagged pair has had its Value set, through the grid or
  /// otherwise.
  /// </summary>
  public bool HasError => ExcelEnumValues.Any(item => item.MissingEnumPair);


  public string ErrorDescription => LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(
    DataBaseLocalizationDictionary.НеобходимоПроставитьСоответсвияДляВсехЗначенийИзФайлы);

  
}
