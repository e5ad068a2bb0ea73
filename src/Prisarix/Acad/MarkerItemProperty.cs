using System;
using Prisarix.CAE.Model.Markers;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad.Localization;
using Prisarix.Extensions;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using TypeConverter = System.ComponentModel.TypeConverter;

namespace Prisarix.Acad;

/// <summary>
/// Свойство объекта маркера
/// </summary>
public sealed class MarkerItemProperty : ItemComposite, IItemProperty, ICategoryProvider, INotifyPropertyChanged
{
    private readonly EventSet _eventSet = new();
    private readonly IMarker _marker;
    private TypeConverter? _typeConverter;

    /// <summary> Конструктор для создания описателя маркера </summary>
    public MarkerItemProperty(IMarker marker, int order)
    {
        _marker = marker;
        Text = marker.Name;
        Category = Localization.CadToolwareLocalizationDictionary.Маркеры.GetLocalizedString();
        Description = marker.Name;
        PropertyOrder = order;
        Name = marker.Name;
        HasResetMenuItem = true;
    }

    /// <summary> Экспортировать свойство в эксель файл при экспорте. </summary>
    public bool ExportToExcel => !IsReadOnly && Visible;

    /// <summary> Свойство. </summary>
    public string PropertyName => Name;

    /// <summary> Если <c>True</c>, то в свойстве есть встроенные контекстные меню. </summary>
    public bool HasResetMenuItem { get; set; }

    /// <summary> Расширенное меню. </summary>
    public Type? AdvancedMenuAttribute { get; set; }

    /// <summary> Данные по типу </summary>
    public IItemType? ItemType => Parent as IItemType;

    /// <summary> Порядок свойства </summary>
    public int PropertyOrder { get; set; }

    /// <summary> Создает новый экземпляр в текущем </summary>
    public object? CreateInstance()
    {
        // Marker values are picked from a fixed list, so no new instance is ever created.
        return null;
    }

    /// <summary> Редактор свойства </summary>
    public object? Editor { get; set; }

    /// <summary> Тип свойства </summary>
    public Type GetPropertyType()
    {
        return PropertyType;
    }

    /// <summary> Возвращает значение свойства для объекта </summary>
    public object? GetPropertyValue(object obj)
    {
        return GetValue(obj as IItemObject);
    }

    /// <summary> Возвращает значение свойства для объекта </summary>
    public object? GetValue(IItemObject? owner)
    {
        // Only objects that wrap an IMarkableObject carry marker values; any other owner, or null,
        // reads as null.
        if (owner is not ReflectionItemObject reflObj || reflObj.Object is not IMarkableObject markableObject)
            return null;
        return markableObject.GetMarkerValue(_marker);
    }

    /// <summary> Присваивает значение свойства для объекта </summary>
    public void SetValue(IItemObject owner, object value)
    {
        // Owners that do not wrap an IMarkableObject are ignored silently, and no change event is
        // raised.
        if (owner is not ReflectionItemObject reflObj || reflObj.Object is not IMarkableObject markableObject)
            return;
        // The incoming value is matched by name against the marker's values, so a value that is
        // not a string throws here. An unknown name gives null, and null is then stored as the
        // marker value.
        var val = _marker.MarkerValues.FirstOrDefault(mv => mv.Name == (string)value);
        markableObject.SetMarkerValue(_marker, val);
        // The same value is pushed to every content object, so an object and its contents hold the
        // same marker value.
        if (markableObject is IAcadObject acadObj)
            acadObj.ContentList.ForEach(c => c.SetMarkerValue(_marker, val));
        // Listeners registered for this owner are notified only after the object and its contents
        // are updated.
        OnValueChanged(owner);
    }

    /// <summary> Тип свойства </summary>
    public Type PropertyType => typeof(MarkerValue);

    /// <summary> Присваивает значение свойства для объекта </summary>
    public void SetPropertyValue(object obj, object value)
    {
        SetValue(obj as IItemObject, value);
    }

    /// <summary> Событие изменения свойства </summary>
    /// <param name="owner">объект, которому принадлежит свойство.</param>
    /// <param name="eventHandler">метод обработчик события</param>
    public void AddValueChangedHandler(object owner, EventHandler eventHandler)
    {
        _eventSet.RegisterEventHandler(owner, eventHandler);
    }

    /// <summary> Событие изменения свойства </summary>
    /// <param name="owner">объект, которому принадлежит свойство.</param>
    /// <param name="eventHandler">метод обработчик события</param>
    public void RemoveValueChangedHandler(object owner, EventHandler eventHandler)
    {
        _eventSet.DeregisterEventHandler(owner, eventHandler);
    }

    private void OnValueChanged(object owner)
    {
        _eventSet.RaiseEvent(owner, this, EventArgs.Empty);
    }

    /// <summary> Конвертор типа значения </summary>
    public TypeConverter TypeConverter
    {
        // A converter that was never set is built fresh on each read. It offers the marker's
        // current values, so the list follows later changes to the marker.
        get => _typeConverter ?? new MarkersValuesProvider(_marker);
        set => _typeConverter = value;
    }

    /// <summary> Метод получения пользовательских атрибутов заданного типа. </summary>
    public T[] GetCustomAttributes<T>(bool inherit) where T : Attribute
    {
        return Array.Empty<T>();
    }

    /// <summary> Метод получения пользовательских атрибутов. </summary>
    public object[] GetCustomAttributes(bool inherit)
    {
        return Array.Empty<object>();
    }

    /// <summary> Метод получения пользовательских атрибутов. </summary>
    public T? GetCustomAttribute<T>(bool inherit) where T : Attribute
    {
        return null;
    }

    /// <summary>
    /// Марке энум маркеры Только чтение
    /// </summary>
    public bool IsReadOnly
    {
        // The setters of these flags are empty on purpose: marker properties are always editable
        // and visible, and assignments are dropped.
        get => false;
        set { }
    }

    /// <summary>
    /// Видимость марке энум маркеры.
    /// </summary>
    public bool Visible
    {
        get => true;
        set { }
    }

    /// <summary> Свойство - динамическое </summary>
    public bool DynamicPropertyText
    {
        get => false;
        set { }
    }

    /// <summary> Описание свойства - динамическое </summary>
    public bool DynamicDescription
    {
        get => false;
        set { }
    }

    /// <summary> Категория свойства - динамическое </summary>
    public bool DynamicPropertyCategory
    {
        get => false;
        set { }
    }

    /// <summary> Категория свойства - динамическое </summary>
    public string DynamicCategoryProp
    {
        get => string.Empty;
        set { }
    }

    /// <summary>
    /// Свойство Только чтение - динамическое.
    /// </summary>
    public bool DynamicReadOnly { get; set; }

    /// <summary>
    /// Установка свойства Только чтение - динамическое.
    /// </summary>
    public string? DynamicReadOnlyProp { get; set; }

    /// <summary>
    /// Можно редактировать при выделении группы.
    /// </summary>
    public bool IsEditableInGroup
    {
        get => true;
        set { }
    }

    /// <summary> Тип редактора </summary>
    public Type? EditorType { get; set; }

    /// <summary>Провайдер картинок для свойства</summary>
    public IPropertyImageProvider? PropertyImageProvider => null;


    /// <summary>
    /// Supplies the drop-down list of allowed values for one marker. The list is the same whatever
    /// owner is passed in.
    /// </summary>
    private sealed class MarkersValuesProvider : ValueListConverter<object?, MarkerValue>
    {
        private readonly IMarker _marker;

        public MarkersValuesProvider(IMarker marker)
        {
            _marker = marker;
        }

        protected override List<MarkerValue>? GetValues(object owner)
        {
            return _marker.MarkerValues;
        }
    }
}
