/*
 * A data field whose value is a reference to another record, backed by a reflected property. The
 * stored field value is the referenced record's Id, or DBNull when there is no reference. The
 * loaded object's property receives the referenced object itself through SetPropertyValue.
 * Attribute lookups go to the PropertyInfo, and the non-generic result is cached.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    internal class ReflectionDataFieldParent : DataFieldParent, IObjectProvider<PropertyInfo>
    {
        /// <summary>
        /// Filled by the first GetCustomAttributes call made while Object is set, and returned
        /// as-is on later calls even if inherit differs.
        /// </summary>
        private object[] _customAttributes;
#region IObjectProvider<PropertyInfo> Members

        public PropertyInfo Object
        {
            get;
            set;
        }

        public Type FieldType { get; set; }

#endregion IObjectProvider<PropertyInfo> Members

        public override string PropertyName
        {
            get { return Object.Name; }
        }

        public override TypeConverter TypeConverter
        {
            // An ExpandableObjectConverter lets a property grid show the referenced object's own
            // properties as child rows.
            get { return new ExpandableObjectConverter(); }
        }

        public override object GetPropertyValue(object obj)
        {
            return Object?.GetValue(obj, null);
        }

        public override void SetPropertyValue(object obj, object value)
        {
            // The write is skipped when there is no property, when the property is read-only, or
            // when the field is a virtual parent; OnValueChanged fires only after a real write.
            if (Object == null)
                return;
            if (!Object.CanWrite)
                return;

            if (IsVirtualParent)
                return;

            Object.SetValue(obj, value, null);
            OnValueChanged(obj);
        }

        public override void SetValue(IItemObject owner, object value)
        {
            ReflectionDataObject dataObject = owner as ReflectionDataObject;
            ReflectionDataObject op = value as ReflectionDataObject;
            // The stored value is normalized: null becomes DBNull.Value, a record becomes its Id
            // (a record with Id 7 stores 7), and anything else must be a boxed int or the cast
            // throws.
            if (value == null)
                base.SetValue(owner, DBNull.Value);
            else if (op != null)
                base.SetValue(owner, op.Id);
            else base.SetValue(owner, (int)value);
            OnValueChanged(owner);


            // The object side is updated only if the object was already built; an unloaded object
            // picks the value up when it is next loaded. A plain Id gives the record it names.
            if (dataObject != null && dataObject.IsObjectLoaded)
            {
                // SetPropertyValue still applies its own read-only and virtual-parent checks, so
                // this step can leave the object unchanged.
                if (op != null)
                    SetPropertyValue(dataObject.Object, op.Object);

                else SetPropertyValue(dataObject.Object, GetParentData(dataObject)?.Object);
            }

            // When this field supplies the row's main image, the owner is told to refresh it; the
            // cast requires the owner to be a DataObject.
            if (MainImage)
                ((DataObject)owner).OnPropertyGridImageChanged();


        }

        public override Type GetPropertyType()
        {
            return Object?.PropertyType;
        }

        public override Type PropertyType => GetPropertyType();

        public override object[] GetCustomAttributes(bool inherit)
        {
            // With no property, the cache is reset to an empty array on every call, so callers
            // never get null here.
            if (Object == null)
            {
                _customAttributes = new object[0];
            }
            if (_customAttributes == null && Object != null)
            {
                _customAttributes = Object.GetCustomAttributes(inherit);
            }
            return _customAttributes;
        }

        public override TAttr[] GetCustomAttributes<TAttr>(bool inherit)
        {
            // The generic lookups are not cached; they return an empty array or null when there is
            // no property.
            return Object != null ? Object.GetCustomAttributes<TAttr>(inherit).ToArray() : Array.Empty<TAttr>();
        }

        public override T GetCustomAttribute<T>(bool inherit)
        {
            return Object?.GetCustomAttribute<T>(inherit);
        }

        [NotNull]
        public override object CreateInstance()
        {
            // Requires Object to be set and the property type to have a public parameterless
            // constructor, otherwise Activator throws.
            return Activator.CreateInstance(Object.PropertyType);
        }

# region Copy Members

        protected override IItem CreateItem()
        {
            return new ReflectionDataFieldParent();
        }

        public override IItem Copy()
        {
            ReflectionDataFieldParent item = base.Copy() as ReflectionDataFieldParent;
            // The copy shares the same PropertyInfo and Type; the attribute cache is not copied
            // and is rebuilt on demand.
            item.Object = Object;
            item.FieldType = FieldType;

            return item;
        }

#endregion Copy Members
    }
}
