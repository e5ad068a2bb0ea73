using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Descriptor of a collection property. The grid sees the value as an
    /// <see cref="ICollectionTypeDescriptor"/>: the list of element wrappers and the item type of the
    /// elements, which the collection editors and converters read.
    /// </summary>
    public class CollectionPropertyDescriptor : CustomPropertyDescriptor
    {
        /// <summary>
        /// Конструктор <see cref="CollectionPropertyDescriptor"/>
        /// </summary>
        /// <param name="itemProperty">Свойство-коллекция, для которого создается дескриптор.</param>
        /// <param name="ownerProperty">Дескриптор свойства-владельца.</param>
        /// <param name="isReadOnly">Признак запрета редактирования.</param>
        public CollectionPropertyDescriptor(IItemProperty itemProperty, CustomPropertyDescriptor ownerProperty, bool isReadOnly)
            : base(itemProperty, ownerProperty, isReadOnly)
        {
        }

        /// <summary>
        /// The collection of the object that the owning type descriptor shows, or null when the
        /// value is not a list.
        /// </summary>
        public ICollectionTypeDescriptor Collection => GetValue(Owner?.ItemObject) as ICollectionTypeDescriptor;

        /// <summary>
        /// A list value is wrapped together with the element item type; any other value is
        /// returned as the base descriptor gives it.
        /// </summary>
        public override object GetValue(object component)
        {
            var value = base.GetValue(component);
            return value is IList list
                ? new CollectionTypeDescriptor(list, (ItemProperty as IItemPropertyCollection)?.ReferenceType)
                : value;
        }

        /// <summary>
        /// A wrapped collection is stored as its list.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            base.SetValue(component, value is ICollectionTypeDescriptor collection ? collection.Collection : value);
        }

        /// <summary>
        /// Converter of a collection value in the grid: the collection is edited by its editor,
        /// not expanded, and shown as the number of its elements in brackets.
        /// </summary>
        public class CustomArrayConverter : CollectionConverter
        {
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string))
                {
                    var list = value is ICollectionTypeDescriptor collection ? collection.Collection : value as ICollection;
                    if (list != null)
                    {
                        return string.Format(CultureInfo.CurrentCulture, "({0})", list.Count);
                    }
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }

            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return false;
            }
        }

    }
}
