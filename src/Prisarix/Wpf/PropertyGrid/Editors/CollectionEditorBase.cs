using System;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Wpf.PropertyGrid.Editors
{
    /// <summary>
    /// Base of the modal editors of a collection property. It finds the item type of the edited
    /// collection and hands the value either to <see cref="EditPrimitive"/> (values of a simple
    /// type: numbers, text, enums, dates) or to <see cref="EditComplex"/> (items with properties of
    /// their own); the derived editor shows its dialog and returns the new value.
    /// </summary>
    public abstract class CollectionEditorBase : UITypeEditor, IModalEditor
    {
        /// <summary>
        /// Whether the same object may be put into the collection more than once.
        /// </summary>
        protected bool _canAddObjectTwice = true;

        /// <summary>
        /// Whether the same object may be put into the collection more than once.
        /// </summary>
        public bool CanAddObjectTwice
        {
            get { return _canAddObjectTwice; }
            set { _canAddObjectTwice = value; }
        }

        /// <summary>
        /// Makes copies of the items for the editor dialog; null when items are not copied.
        /// </summary>
        public ItemCopier Copier { get; set; }

        /// <summary>
        /// Item type of the collection being edited; set by <see cref="EditValue(ICustomTypeDescriptor, PropertyDescriptor, object)"/>.
        /// </summary>
        protected IItemType ItemType { get; private set; }

        /// <summary>
        /// Descriptor of the collection property being edited.
        /// </summary>
        protected PropertyDescriptor PropertyDescriptor { get; private set; }

        /// <summary>
        /// Edits the collection property <paramref name="propertyDescriptor"/> of the object that
        /// <paramref name="customTypeDescriptor"/> describes. A property that is not a collection,
        /// or one whose item type is not known, keeps its value.
        /// </summary>
        public virtual object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            if (!(propertyDescriptor is CollectionPropertyDescriptor collectionProperty))
            {
                return value;
            }

            PropertyDescriptor = propertyDescriptor;
            ItemType = (collectionProperty.ItemProperty as IItemPropertyCollection)?.ReferenceType
                       ?? collectionProperty.Collection?.ItemType;
            if (ItemType == null)
            {
                return value;
            }

            return IsPrimitive(ItemType.Type)
                ? EditPrimitive(value, collectionProperty)
                : EditComplex(value, collectionProperty);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return EditValue(context?.Instance as ICustomTypeDescriptor, context?.PropertyDescriptor, value);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Makes a new item for the collection; null when none is made.
        /// </summary>
        protected abstract IItem CreateItem();

        /// <summary>
        /// Edits a collection of simple values; returns the new collection, or the old value when
        /// nothing is changed.
        /// </summary>
        protected abstract object EditPrimitive(object value, CollectionPropertyDescriptor pd);

        /// <summary>
        /// Edits a collection of items with properties; returns the new collection, or the old value
        /// when nothing is changed.
        /// </summary>
        protected abstract object EditComplex(object value, CollectionPropertyDescriptor pd);

        /// <summary>
        /// Whether values of <paramref name="type"/> are edited as plain values rather than as
        /// items with properties.
        /// </summary>
        private static bool IsPrimitive(Type type)
        {
            if (type == null)
            {
                return false;
            }

            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive
                   || type.IsEnum
                   || type == typeof(string)
                   || type == typeof(decimal)
                   || type == typeof(DateTime)
                   || type == typeof(TimeSpan)
                   || type == typeof(Guid);
        }
    }
}
