/*
 * A data field for a simple value backed by a reflected property. Assigning the PropertyInfo
 * classifies its type into a PrimitiveType. SetValue stores colors as strings and images as byte
 * arrays, and GetValue turns stored color strings back into colors. When the owning record's
 * object is already loaded, SetValue also pushes the value to the property through
 * SetPropertyValue, which skips writes that would not change the value.
 */
using System;
using System.Linq;
using System.Reflection;
using Prisarix.Data.DataModel;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Data
{
    internal class ReflectionDataFieldPrimitive : DataFieldPrimitive, IObjectProvider<PropertyInfo>
    {
        #region Fields

        /// <summary>
        /// Backing field so that assigning the property can also set TypeOfField.
        /// </summary>
        private PropertyInfo _object;
        private object[] _customAttributes;

        #endregion Fields

#region IObjectProvider<PropertyInfo> Members

        public PropertyInfo Object
        {
            get => _object;
            set
            {
                _object = value;
                // The new value must not be null. A type outside the checks below leaves
                // TypeOfField unchanged; int? matches none of them, because typeof(int?) differs
                // from typeof(int).
                Type propertyType = _object.PropertyType;
                if (propertyType == typeof(int))
                    TypeOfField = PrimitiveType.Integer;
                else if (propertyType == typeof(double))
                    TypeOfField = PrimitiveType.Double;
                else if (propertyType == typeof(string))
                    TypeOfField = PrimitiveType.String;
                else if (propertyType == typeof(bool))
                    TypeOfField = PrimitiveType.Boolean;
                else if (propertyType.IsEnum)
                    TypeOfField = PrimitiveType.Enum;
                else if (propertyType == typeof(CwColor))
                    TypeOfField = PrimitiveType.Color;
                else if (propertyType == typeof(IImageSource))
                    TypeOfField = PrimitiveType.Image;
                else if (propertyType == typeof(byte[]))
                    TypeOfField = PrimitiveType.File;
            }
        }

#endregion IObjectProvider<PropertyInfo> Members
        public override object CreateInstance()
        {
            return Activator.CreateInstance(Object.PropertyType);
        }

        public override object GetPropertyValue(object obj)
        {
            return Object?.GetValue(obj, null);
        }

        public override void SetPropertyValue(object obj, object value)
        {
            if (Object == null)
                return;

            // The current value is read first so that a write that changes nothing, and its
            // OnValueChanged, can be skipped.
            object currentValue = Object.GetValue(obj, null);

            if (Object.PropertyType == typeof(string))
            {
                // This compares object references, so two separate string instances with the same
                // text are written again.
                if (currentValue == value)
                    return;
            }
            else
            {
                if (currentValue != null && value != null)
                {
                    // Each type has its own equality rule. Enums compare through an int cast,
                    // which requires an int-based enum. Doubles within 1e-05 count as equal:
                    // 0.100001 against 0.1 differs by 1e-06, so nothing is written.
                    if (Object.PropertyType.IsEnum && (int)currentValue == (int)value) return;
                    if (Object.PropertyType == typeof(CwColor) && ((CwColor)currentValue).Equals((CwColor)value)) return;
                    if (Object.PropertyType == typeof(int) && (int)value == (int)currentValue) return;
                    if (Object.PropertyType == typeof(double) && ((double)value).EqualsWithEpsilon((double)currentValue, 1e-05)) return;
                    if (Object.PropertyType == typeof(bool) && (bool)value == (bool)currentValue) return;
                }
                // A value type cannot hold the stored null, so it keeps its own value.
                else if (value == null && (currentValue == null || Nullable.GetUnderlyingType(Object.PropertyType) == null && Object.PropertyType.IsValueType)) return;
            }
            // A read-only property is left as it is, and no change event is raised.
            if (Object.CanWrite)
            {
                Object.SetValue(obj, value, null);
                OnValueChanged(obj);
            }
        }

        public override void SetValue(IItemObject owner, object value)
        {
            if (Object.PropertyType == typeof(CwColor))
            {
                // Anything that is not a CwColor, including null, is stored as CwColor.None in the
                // string form that Converter produces.
                CwColor cwcolor = value as CwColor? ?? CwColor.None;

                base.SetValue(owner, Converter.ToString(cwcolor));
            }
            else if (value is IImageSource image)
            {
                IImageSource source = image;
                
                // Images are stored as bytes; the property written below still receives the
                // original image object.
                base.SetValue(owner, ImageUtils.ConvertImageSourceToByteArray(source));
            }
            else base.SetValue(owner, value);

            // The owner is notified on every call, before the object property is touched.
            OnValueChanged(owner);
            ReflectionDataObject reflectionDataObject = owner as ReflectionDataObject;
            if (reflectionDataObject != null)
            {
                // DBNull is turned into null before it reaches the object property.
                if (value == DBNull.Value)
                    value = null;
                // Checking IsObjectLoaded avoids reading Object, whose getter would create and
                // load the instance just to set this one property.
                if (reflectionDataObject.IsObjectLoaded)
                    SetPropertyValue(reflectionDataObject.Object, value);
            }

            if (MainImage)
                ((DataObject)owner).OnPropertyGridImageChanged();
        }

        public override object GetValue(IItemObject owner)
        {
            object value = base.GetValue(owner);
            // Mirrors the color conversion in SetValue; images come back in whatever form the base
            // stored them.
            if (Object.PropertyType == typeof(CwColor))
            {
                return Converter.ToColor(value as string);
            }
            return value;
        }

        public override Type GetPropertyType()
        {
            return PropertyType;
        }

        /// <summary>
        /// Null until Object is assigned, so GetPropertyType also returns null then.
        /// </summary>
        public override Type PropertyType => _object?.PropertyType;

        public override object[] GetCustomAttributes(bool inherit)
        {
            // Unlike the parent field, this returns null when there is no property, not an empty
            // array.
            if (_customAttributes == null && _object != null)
            {
                _customAttributes = _object.GetCustomAttributes(inherit);
            }
            return _customAttributes;
        }

        public override TAttr[] GetCustomAttributes<TAttr>(bool inherit)
        {
            return _object != null ? _object.GetCustomAttributes<TAttr>(inherit).ToArray() : Array.Empty<TAttr>();
        }

        public override T GetCustomAttribute<T>(bool inherit)
        {
            return _object?.GetCustomAttribute<T>(inherit);
        }

        public override string PropertyName => Object.Name;

# region Copy Members

        protected override IItem CreateItem()
        {
            return new ReflectionDataFieldPrimitive();
        }
        public override IItem Copy()
        {
            ReflectionDataFieldPrimitive item = base.Copy() as ReflectionDataFieldPrimitive;
            // Assigning through the Object setter also recomputes TypeOfField on the copy, and the
            // source field must already have a property.
            item.Object = Object;

            return item;
        }
#endregion Copy Members
    }
}
