/*
 * Presents one property shared by several objects as a single property-grid entry. Each source
 * object's type descriptor is paired with its own descriptor for that property. Reads collapse all
 * values into one value or a placeholder through MergePropertyDescriptorCompareHelper, and writes
 * push one value to every owner. Type, category, editor, converter and attributes come from the
 * first pair.
 */
using Prisarix.Reflection;
using Prisarix.Studio.PropertyGrid.Merge;

using System.ComponentModel;

using Prisarix.Controls.UI.Localization;
using Prisarix.Kit.Reflection;

namespace Prisarix.Studio.PropertyGrid.Merge;

using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Prisarix.Platform.PlatformIfaces;

#region #using directives


#endregion #using directives
        
        /// <summary>
        /// Класс для мержинга свойств
        /// </summary>
public class MergePropertyDescriptor : PropertyDescriptor, IPropertyDescriptorImageProvider, IAllowedShowEmptyPropertyDescriptor
{
    #region Поля                
    #region #region _propertyDesc
        /// <summary>
        /// Maps each source object's type descriptor to the descriptor that reads and writes this
        /// property on it. The first entry supplies all metadata, so an empty map makes
        /// FirstDescriptor throw.
        /// </summary>
        private readonly Dictionary<ICustomTypeDescriptor, PropertyDescriptor>
            _descriptors;
        private readonly bool _isReadOnly;
    #endregion #region _propertyDesc

    #endregion Поля

    #region Свойства
    #region #region PropertyDescName
    /// <summary>
    /// Наименование свойства.
    /// </summary>
    public string PropertyDescName
    {
        get;
    }
    #endregion #region PropertyDescName

    #region #region IsDifferent [bool]
        /// <summary>
        /// Set by GetValue when any source value differs from the first one, and cleared after
        /// SetValue has written to all owners.
        /// </summary>
        public bool IsDifferent
        {
            get;
            private set;
        }
    #endregion #region IsDifferent [bool]

    #endregion Свойства

    #region Конструкторы

    #region #region MergePropertyDescriptor()

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="descriptors">Дескрипторы свойства по объектам.</param>
    /// <param name="propertyDescName">PropertyDescName.</param>
    /// <param name="isReadOnly">IsReadOnly.</param>
    public MergePropertyDescriptor(
        Dictionary<ICustomTypeDescriptor, PropertyDescriptor> descriptors, string propertyDescName, bool isReadOnly)
        : base(propertyDescName, new System.Attribute[0])
    {
        PropertyDescName = propertyDescName;
        _descriptors = descriptors;
        _isReadOnly = isReadOnly;
    }

    #endregion #region MergePropertyDescriptor()

    #endregion Конструкторы

    #region Методы
public override int GetHashCode()
{
    // Hashes by name only, matching Equals, so two merged descriptors for the same property name
    // are interchangeable as keys.
    return PropertyDescName.GetHashCode();
}

public override bool Equals(object obj)
{
    var desc = obj as MergePropertyDescriptor;

    return desc is not null && desc.PropertyDescName == PropertyDescName;
}


public override bool CanResetValue(object component)
{
    return false;
}

/// <summary>
/// Ignores component and reads each value from the owner its own type descriptor returns. For
/// values 5, 5 it returns 5 and IsDifferent stays false. For 5, 7 it returns the placeholder and
/// IsDifferent becomes true. An empty map returns null.
/// </summary>
public override object GetValue(object component)
{
    var first = true;
    IsDifferent = false;
    object val = null;

    foreach (var pair in _descriptors)
    {

        if (first)
        {
            val = pair.Value.GetValue(pair.Key.GetPropertyOwner(pair.Value));
            first = false;
        }
        else
        {
            // After a mismatch, val holds the placeholder, so any later values are compared
            // against it rather than against the first value.
            if (!MergePropertyDescriptorCompareHelper.CompareValues(pair.Value.GetValue(pair.Key.GetPropertyOwner(pair.Value)), val))
            {
                val = ShowEmpty ? string.Empty : LocalizationManagerExtension.GetLocalizedString<ControlsUILocalizationDictionary>(ControlsUILocalizationDictionary._Различные_);
                    
                IsDifferent = true;
            }
        }
    }

    return val;
}


public override void ResetValue(object component)
{
}

public override void SetValue(object component, object value)
{
    // Start after Stop resumes the same stopwatch, so each trace line reports the time accumulated
    // since the first phase, not the time of that phase alone.
    var watch = new Stopwatch();
    watch.Start();
    var dictionary = _descriptors;
    var newValsDictionary = new Dictionary<ICustomTypeDescriptor, object>();

    foreach (var pair in dictionary)
    {
        object input = pair.Key.GetPropertyOwner(pair.Value);
        newValsDictionary.Add(pair.Key, input);

        // Every owner that implements IItemObject gets StopUpdate before any value is written.
        if (input is IItemObject objectItem)
        {
            objectItem.StopUpdate();
        }
    }

    watch.Stop();
    Trace.WriteLine($"MergePropertyDescriptor.SetValue.StopUpdate :{watch.Elapsed}");

    watch.Start();
    try
    {
        foreach (var pair in dictionary)
        {
            // The same value goes to every owner. An exception stops the loop, and after finally
            // it also skips the IsDifferent reset and the change notification.
            pair.Value.SetValue(newValsDictionary[pair.Key], value);
        }

        watch.Stop();
        Trace.WriteLine($"MergePropertyDescriptor.SetValue.SetValue :{watch.Elapsed}");
    }
    finally
    {
        // Runs even if a write failed, so every owner that got StopUpdate also gets BeginUpdate.
        watch.Start();
        foreach (var pair in newValsDictionary)
        {

            if (pair.Value is IItemObject itemObject)
            {
                itemObject.BeginUpdate();
            }
        }

        watch.Stop();
        Trace.WriteLine($"MergePropertyDescriptor.SetValue.BeginUpdate :{watch.Elapsed}");
    }

    IsDifferent = false;

    OnValueChanged(component, System.EventArgs.Empty);

}

public override bool ShouldSerializeValue(object component)
{
    return FirstDescriptor.ShouldSerializeValue(component);
}


public override System.Type ComponentType
{
    get
    {
        return FirstDescriptor.ComponentType;
    }
}

public override bool IsReadOnly
{
    get
    {
        if (_isReadOnly)
        {
            return _isReadOnly;
        }
        else
        {
            return FirstDescriptor.IsReadOnly;
        }
    }
}

public override System.Type PropertyType
{
    get
    {
        return FirstDescriptor.PropertyType;
    }
}

public override string DisplayName
{
    get
    {
        return FirstDescriptor.DisplayName;
    }
}

public PropertyDescriptor FirstDescriptor
{
    get
    {
        // Copies the values to a list on every access and takes index 0, which throws when the map
        // is empty.
        return _descriptors.Values.ToList()[0];
    }
}


public override string Description
{
    get
    {
        return FirstDescriptor.Description;
    }
}

public override string Name
{
    get
    {
        return PropertyDescName;
    }
}

public override object GetEditor(System.Type editorBaseType)
{
    return FirstDescriptor.GetEditor(editorBaseType);
}

public override string Category
{
    get
    {
        return FirstDescriptor.Category;
    }
}

public override System.ComponentModel.TypeConverter Converter
{
    get
    {
        return FirstDescriptor.Converter;
    }
}

/// <summary>
/// Read by GetValue to choose an empty string over the localized placeholder text when values
/// differ.
/// </summary>
public bool ShowEmpty
    {
        get;
        set;
    }
        public override AttributeCollection Attributes => FirstDescriptor.Attributes;

        /// <summary>
        /// Returns the first non-null image among the source descriptors that provide images, or
        /// null when none does.
        /// </summary>
        public PropertyImageInfo? Image => _descriptors.Select(pair => pair.Value)
            .OfType<IPropertyDescriptorImageProvider>()
            .Select(c => c.Image)
            .FirstOrDefault(a => a is not null);

        /// <summary>
        /// Returns null for a null provider. Otherwise it asks each image-providing source
        /// descriptor in turn and keeps the first non-null result.
        /// </summary>
        public PropertyImageInfo? GetImageForCustomImageProvider(IPropertyImageProvider? propertyImageProvider)
        {
            if (propertyImageProvider is null)
            {
                return null;
            }

            return _descriptors.Select(pair => pair.Value)
                                .OfType<IPropertyDescriptorImageProvider>()
                                .Select(c => c.GetImageForCustomImageProvider(propertyImageProvider))
                                .FirstOrDefault(a => a is not null);
        }

        #endregion Методы
    }
    
    /// <summary>
    /// Вспомогательный класс для сравнения значений
    /// </summary>
    internal static class MergePropertyDescriptorCompareHelper
    {
        /// <summary>
        /// In GetValue, value is the value kept so far and anotherVal is the next one read. A null
        /// value matches only a null anotherVal.
        /// </summary>
        public static bool CompareValues(object? anotherVal, object? value)
        {
            if (value is null)
            {
                return anotherVal is null;
            }
            
            // When both sides are IObjectTypeDescriptor wrappers and value's wrapped object
            // implements IMultyPPCompable, that object decides by comparing itself with the other
            // wrapped object.
            if (anotherVal is IObjectTypeDescriptor firstDescriptor )
            {
                if (value is IObjectTypeDescriptor secondDescriptor && secondDescriptor.Object is IMultyPPCompable multiPpCompable)
                {
                    return multiPpCompable.Compare(firstDescriptor.Object);
                }
            }
            
            // Falls back to value's own Equals, which also covers wrappers whose objects lack the
            // comparison interface.
            return value.Equals(anotherVal);
        }
    }
