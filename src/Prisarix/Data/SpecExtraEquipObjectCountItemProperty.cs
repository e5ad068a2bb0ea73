/*
 * Exposes the Count of one extra equipment entry to the property grid as an int property named
 * Count, with the localized word for quantity as both caption and category. Reads and writes
 * ignore the owner object and always use the entry given to the constructor. Text and other
 * convertible values are turned into an int first, and input that cannot be converted leaves the
 * count as it was.
 */
using System;
using System.Globalization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Data;

/// <summary>
/// The quantity of an extra equipment entry: the one property of the entry that can be changed.
/// </summary>
internal sealed class SpecExtraEquipObjectCountItemProperty : ItemProperty
{
    private readonly SpecExtraEquipObjectItem _item;

    public SpecExtraEquipObjectCountItemProperty(SpecExtraEquipObjectItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));
        _item = item;
        Name = nameof(SpecExtraEquipObjectItem.Count);
        Text = PlatformLocalizationDictionary.Количество.GetLocalizedString();
        Category = PlatformLocalizationDictionary.Количество.GetLocalizedString();
    }

    public override Type PropertyType => typeof(int);

    public override Type GetPropertyType() => typeof(int);

    public override object GetValue(IItemObject owner) => _item.Count;

    /// <summary>
    /// A value that is not a number is ignored; a negative one is refused by the entry.
    /// </summary>
    public override void SetValue(IItemObject owner, object value)
    {
        if (TryGetCount(value, out var count))
        {
            _item.Count = count;
            // Only this path raises the change notification; SetPropertyValue updates the count
            // silently.
            OnValueChanged(owner);
        }
    }

    public override object GetPropertyValue(object obj) => _item.Count;

    public override void SetPropertyValue(object obj, object value)
    {
        if (TryGetCount(value, out var count))
        {
            _item.Count = count;
        }
    }

    private static bool TryGetCount(object value, out int count)
    {
        switch (value)
        {
            case int number:
                count = number;
                return true;
            case string text:
                // Parsed in the current culture, allowing surrounding white space and a leading
                // sign but not group separators or decimals, so "1.5" is rejected.
                return int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out count);
            case IConvertible convertible:
                try
                {
                    // Other convertibles, such as a double, are converted by their own type: a
                    // double 2.6 gives 3. Values outside the Int32 range, or types with no number
                    // form, are rejected through the caught exceptions.
                    count = convertible.ToInt32(CultureInfo.CurrentCulture);
                    return true;
                }
                catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException)
                {
                    break;
                }
        }

        // Null and objects that are not convertible end here.
        count = 0;
        return false;
    }
}
