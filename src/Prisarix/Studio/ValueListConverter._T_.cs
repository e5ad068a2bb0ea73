/*
 * A TypeConverter that offers a dropdown of allowed values computed from the edited object.
 * GetStandardValues resolves either one TObj or, when the owner is a list of ObjectTypeDescriptor,
 * several objects whose value lists are intersected. It then rebuilds _values, which maps each
 * display string to its value. ConvertFrom maps a chosen string back through that map, so it
 * depends on a prior GetStandardValues call. Display strings come from the converter that
 * GetConverter picks for TVal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Prisarix.Reflection;
using Prisarix.Utils.Reflection;

namespace Prisarix.Studio
{
    [SuppressMessage("Design", "CA1010")]
    public abstract class ValueListConverter<TObj, TVal> : TypeConverter where TObj : class
    {
        /// <summary>
        /// Maps each display string to its value. The map is cleared and refilled by every
        /// GetStandardValues call, and when two values render to the same string the first one is
        /// kept.
        /// </summary>
        private readonly Dictionary<string, TVal> _values = new Dictionary<string, TVal>();
        private List<TVal> GetValuesInternal(ITypeDescriptorContext context)
        {
            TObj obj = GetEditedObject(context);
            // No resolvable object gives an empty list, so GetValues is never called with null.
            if (obj == null)
            {
                return new List<TVal>();
            }
            return GetValues(obj);
        }
        protected abstract List<TVal> GetValues(TObj obj);
        /// <summary>
        /// When the instance is an ICustomTypeDescriptor, the owner of the edited property must be
        /// an IItemObject whose Object is a TObj. Otherwise the instance itself must be a TObj. Any
        /// mismatch yields null.
        /// </summary>
        protected virtual TObj GetEditedObject(ITypeDescriptorContext context)
        {
            TObj obj = default(TObj);
            ICustomTypeDescriptor descriptor = context.Instance as ICustomTypeDescriptor;
            if (descriptor != null)
            {
                IItemObject item = descriptor.GetPropertyOwner(context.PropertyDescriptor) as IItemObject;
                if (item != null)
                {
                    obj = item.Object as TObj;
                }
            }
            else
            {
                obj = context.Instance as TObj;
            }
            return obj;
        }
        private List<TVal> GetValuesOnMultipleInternal(ITypeDescriptorContext context)
        {
            object obj = context.Instance;
            ICustomTypeDescriptor descr = obj as ICustomTypeDescriptor;
            if (descr != null)
            {
                obj = descr.GetPropertyOwner(context.PropertyDescriptor);
            }
            List<TObj> objects = new List<TObj>();
            IList list = obj as IList;
            if (list != null)
            {
                // Each element must be an ObjectTypeDescriptor, or Cast throws
                // InvalidCastException. Elements that resolve to no TObj are dropped before the
                // values are combined.
                objects.AddRange(list.Cast<ObjectTypeDescriptor>().Select(typeDesc => GetEditedObjectOnMultiple(context, typeDesc)).Where(inst => inst != null));
            }
            return GetValuesOnMultiple(objects);
        }
        protected virtual TObj GetEditedObjectOnMultiple(ITypeDescriptorContext context, ObjectTypeDescriptor typeDesc)
        {
            TObj obj = default(TObj);
            CustomPropertyDescriptor prop = context.PropertyDescriptor as CustomPropertyDescriptor;
            if (prop != null)
            {
                IItemObject item = prop.GetOwnerInstance(typeDesc.ItemObject);
                if (item != null)
                {
                    obj = item.Object as TObj;
                }
            }
            else
            {
                obj = typeDesc.ItemObject.Object as TObj;
            }
            return obj;
        }
        protected virtual List<TVal> GetValuesOnMultiple(List<TObj> objects)
        {
            if (objects.Count == 0)
            {
                return new List<TVal>();
            }
            // Keeps only the values every object allows, without duplicates: {1,2,3} and {2,3,4}
            // give {2,3}. With a single object, Aggregate returns its list untouched, duplicates
            // included.
            return objects.Select(GetValues).Aggregate((current, next) => current.Intersect(next).ToList());
        }
        protected string GetToolTipTextForValue(TVal val)
        {
            return val.ToString();
        }
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            var str = value as string;
            if (str != null)
            {
                TVal val;
                if (_values.TryGetValue(str, out val))
                {
                    return val;
                }
                // The parameterless overload routes to GetStandardValuesExclusive with a null
                // context. That returns true here, so free text is never parsed; subclasses
                // returning false parse it with the value type's converter in the UI culture.
                if (!GetStandardValuesExclusive())
                {
                    TypeConverter converter = GetConverter();
                    if (converter.CanConvertFrom(context, typeof(string)))
                    {
                        return converter.ConvertFrom(context, Thread.CurrentThread.CurrentUICulture, str);
                    }
                }
                else
                {
                    foreach (KeyValuePair<string, TVal> keyValuePair in _values)
                    {
                        // For an exclusive list, an unknown string yields the first entry the
                        // dictionary enumerates. With no stored entries the loop does nothing and
                        // the string itself is returned.
                        return keyValuePair.Value;
                    }
                }
            }
            return value;
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (value == null)
            {
                return null;
            }
            TypeConverter converter = GetConverter();
            if (converter.CanConvertTo(context, destinationType))
            {
                return converter.ConvertTo(context, Thread.CurrentThread.CurrentUICulture, value, destinationType);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // fill values
            object o = context.Instance;
            ICustomTypeDescriptor descr = o as ICustomTypeDescriptor;
            if (descr != null)
            {
                o = descr.GetPropertyOwner(context.PropertyDescriptor);
            }
            // Clearing first leaves only this call's values mapped for ConvertFrom.
            _values.Clear();
            // A list owner means several objects are being edited at once, so the intersection
            // path is used.
            List<TVal> vals = o is IList ? GetValuesOnMultipleInternal(context) : GetValuesInternal(context);
            return GetStandartValuesCollection(context, vals);
        }
        protected StandardValuesCollection GetStandartValuesCollection(ITypeDescriptorContext context, List<TVal> vals)
        {
            TypeConverter converter = GetConverter();
            foreach (TVal val in vals )
            {
                string str = string.Empty;
                if (val != null)
                {
                    str = val.ToString();
                }
                // A converter that writes strings overrides the ToString text. If it returns null,
                // the value keeps its place in the list but gets no map entry.
                if (converter.CanConvertTo(context, typeof(string)))
                {
                    str = converter.ConvertTo(context, Thread.CurrentThread.CurrentUICulture, val, typeof(string)) as string;
                }
                if (str != null && !_values.ContainsKey(str))
                {
                    _values.Add(str, val);
                }
            }
            return new StandardValuesCollection(vals);
        }
        private static TypeConverter GetConverter()
        {
            // Double values use Prisarix's own DoubleConverter, and enums use EnumTypeConverter
            // only when EnumManager.IsExistManager reports true for the type. Every other type,
            // including those enums, falls back to TypeDescriptor.
            if (typeof(TVal) == typeof(double))
            {
                return new Prisarix.Utils.Reflection.DoubleConverter();
            }
            if (typeof(TVal).IsEnum && EnumManager.IsExistManager(typeof(TVal)))
            {
                return new Prisarix.Design.EnumTypeConverter(typeof(TVal));
            }
            return TypeDescriptor.GetConverter(typeof(TVal));
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // True here, so the list is meant as the only allowed values, and ConvertFrom maps
            // unknown strings to a listed one.
            return true;
        }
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
    }
}
