/*
 * Formats the curve file name of edited lighting objects as text, with a string value supplied
 * through a type-descriptor context. ConvertFrom hands values back unchanged. ConvertTo resolves
 * the real owner of the property. For a single IItemObject it shows that element's file name. For
 * an IList selection it shows the common name, or falls back to the incoming value when the names
 * differ.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.PM;

internal sealed class KccPmConverter : TypeConverter
{
    /// <summary>
    /// String input is accepted and ConvertFrom returns it as is, so no parsing happens on the way
    /// in.
    /// </summary>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        if (sourceType == typeof(string))
        {
            return true;
        }
        return base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
        if (destinationType == typeof(string))
        {
            return true;
        }
        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Возвращает тип первого редактируемого объекта для контекста, если такие объекты есть, иначе возвращает null 
    /// </summary>
    private static Type GetObjectType(ITypeDescriptorContext context)
    {
        var editedObjects = ObjectTypeDescriptor.GetEditedObjects(context.Instance as ICustomTypeDescriptor);
        // An empty edited-object list yields null, which ConvertTo turns into an empty display
        // string.
        if (editedObjects.Count == 0)
        {
            return null;
        }
        return editedObjects[0].GetType();
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        return value;
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        object instance = context.Instance;

        ICustomTypeDescriptor descriptor = (instance) as ICustomTypeDescriptor;
        if (descriptor != null)
        {
            // The owner found here, not the descriptor itself, is what the IItemObject and IList
            // checks below inspect.
            instance = descriptor.GetPropertyOwner(context.PropertyDescriptor);
        }

        // A non-string value produces the literal text "Error" before the destination type is even
        // checked.
        if (value != null && value.GetType() != typeof(string))
        {
            return "Error";
        }
        if (destinationType == typeof(string))
        {
            if (GetObjectType(context) == null)
            {
                return string.Empty;
            }
            IItemObject item = instance as IItemObject;
            if (item != null)
            {
                // If the wrapped object is not a DbElLighting, the null that results is shown as
                // an empty string by ElLightingKccName.
                DbElLighting dbElLighting = item.Object as DbElLighting;
                return ElLightingKccName(dbElLighting);
            }
            else
            {
                System.Collections.IList list = instance as System.Collections.IList;
                if (list != null)
                {

                    DbElLighting first;
                    // Whether list[0] is an ObjectTypeDescriptor decides how every element is
                    // unwrapped, here and again inside the loop.
                    ObjectTypeDescriptor firstDescriptor = list[0] as ObjectTypeDescriptor;
                    if (firstDescriptor != null)
                    {
                        first = firstDescriptor.Object as DbElLighting;
                    }
                    else
                    {
                        first = list[0] as DbElLighting;
                    }

                    string dbElLightName = ElLightingKccName(first);
                    foreach (object element in list)
                    {
                        DbElLighting el;
                        if (list[0] is ObjectTypeDescriptor)
                        {
                            el = (element as ObjectTypeDescriptor).Object as DbElLighting;
                        }
                        else
                        {
                            el = element as DbElLighting;
                        }

                        // Example: a selection holding a.ies and b.ldt differs at the second
                        // element, so the incoming text is shown, or empty if it is null or empty.
                        // When every element gives a.ies, the loop finishes and a.ies is returned.
                        if (dbElLightName != ElLightingKccName(el))
                        {
                            if (string.IsNullOrEmpty((string)value))
                            {
                                return string.Empty;
                            }
                            return value;
                        }
                    }
                    return dbElLightName;
                }
                return string.Empty;
            }
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// A null element gives an empty string and an element without a curve gives a localized
    /// placeholder. Otherwise the stored path is cut down to its file name.
    /// </summary>
    private string ElLightingKccName(DbElLighting dbElLighting)
    {
        if (dbElLighting == null)
        {
            return string.Empty;
        }
        if (dbElLighting.CurvePm == null)
        {
            return LocalizationManager.Localize(PlatformLocalizationDictionary.Нет_LTTT___Нет_ТНет___Нет_);
        }
        return Path.GetFileName(dbElLighting.KccFileName);
    }

    /// <summary>
    /// Marks the standard values as exclusive, with no other values allowed. No standard-value list
    /// is supplied in this class.
    /// </summary>
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
        return true;
    }
}
