/*
 * Presents one ExcelEnumPair as a property-grid row, with the Excel text as its label and the enum
 * value as its value. GetValue and SetValue go straight to the wrapped pair, so grid edits land in
 * the strategy's list and clear the pair's missing flag. SetValue then raises value-changed to the
 * handlers registered for that owner. Most metadata members return fixed answers and ignore their
 * setters.
 */
using System;
using System.ComponentModel;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies;

internal class ExcelImportSettingsItemProperty<T> : ItemComposite, IItemProperty
{
  private readonly EnumImportStrategy<T>.ExcelEnumPair _excelEnumPair;
  private readonly EventSet _eventSet = new();

  public ExcelImportSettingsItemProperty(EnumImportStrategy<T>.ExcelEnumPair excelEnumPair)
  {
    _excelEnumPair = excelEnumPair;
    Text = _excelEnumPair.Key;
    // An empty key gets a localized placeholder as Name so the row still has a label, while Text
    // stays empty.
    Name = string.IsNullOrEmpty(_excelEnumPair.Key) ? LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.ПустоеЗначение) : _excelEnumPair.Key;
  }

  public string PropertyName => Name;

  public bool HasResetMenuItem { get; set; }

  public Type AdvancedMenuAttribute { get; set; }

  /// <summary>
  /// Returns null when the parent is not an IItemType.
  /// </summary>
  public IItemType ItemType => Parent as IItemType;


  public int PropertyOrder { get; set; }
  public bool ExportToExcel => true;

  public object CreateInstance() => null;

  public object Editor
  {
    get
    {
      // Flags enums get FlagedEnumEditor so several bits can be combined; other enums return null.
      if (typeof(T).GetCustomAttributes(typeof(FlagsAttribute), true).Length > 0)
      {
        return new FlagedEnumEditor();
      }

      return null;
    }
    set { }
  }

  public Type GetPropertyType() => typeof(T);

  /// <summary>
  /// Values are read and written through GetValue and SetValue; this method and SetPropertyValue do
  /// nothing useful.
  /// </summary>
  public object GetPropertyValue(object obj) => null;

  public object GetValue(IItemObject owner) => _excelEnumPair.Value;

  /// <summary>
  /// The cast throws if value is not a T. Setting Value clears MissingEnumPair, which updates the
  /// strategy's HasError.
  /// </summary>
  public void SetValue(IItemObject owner, object value)
  {
    _excelEnumPair.Value = (T)value;
    OnValueChanged(owner);
  }

  public void AddValueChangedHandler(object owner, EventHandler eventHandler)
  {
    // Handlers are stored with their owner, and OnValueChanged raises the event with the same
    // owner.
    _eventSet.RegisterEventHandler(owner, eventHandler);
  }

  public void RemoveValueChangedHandler(object owner, EventHandler eventHandler)
  {
    _eventSet.DeregisterEventHandler(owner, eventHandler);
  }

  private void OnValueChanged(object owner)
  {
    _eventSet.RaiseEvent(owner, this, EventArgs.Empty);
  }

  public Type PropertyType => typeof(T);

  public void SetPropertyValue(object obj, object value)
  {
  }

  public TypeConverter TypeConverter
  {
    get => ReflectionUtils.GetConvertor(typeof(T));
    set
    {
    }
  }

  /// <summary>
  /// No attributes are reported for these rows.
  /// </summary>
  public TAttr[] GetCustomAttributes<TAttr>(bool inherit) where TAttr : Attribute => Array.Empty<TAttr>();

  public object[] GetCustomAttributes(bool inherit) => Array.Empty<object>();

  public T1 GetCustomAttribute<T1>(bool inherit) where T1 : Attribute => default;

  public bool IsReadOnly
  {
    get => false;
    set { }
  }

  public bool Visible
  {
    get => true;
    set { }
  }

  public bool DynamicPropertyText
  {
    get => false;
    set { }
  }

  public bool DynamicDescription
  {
    get => false;
    set { }
  }

  public bool DynamicPropertyCategory
  {
    get => false;
    set { }
  }

  public string DynamicCategoryProp
  {
    get => string.Empty;
    set { }
  }

  public bool DynamicReadOnly { get; set; }

  public string DynamicReadOnlyProp { get; set; }

  public bool IsEditableInGroup
  {
    get => true;
    set { }
  }

  public Type EditorType { get; set; }

  public IPropertyImageProvider PropertyImageProvider => null;
}
