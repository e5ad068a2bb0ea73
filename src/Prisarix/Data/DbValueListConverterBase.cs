/*
 * Finds the object a value list is computed for, as an IDataSourceProvider, when a property is
 * edited for a single object or for a merged multi-selection.
 */
using System.ComponentModel;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.PropertyGrid.Merge;

namespace Prisarix.Data
{
    public abstract class DbValueListConverterBase<T> : ValueListConverter<object, T>
    {

        /// <summary>
        /// The property owner is tried first, then the object wrapped by an IItemObject owner;
        /// without a custom descriptor, the context instance itself is used. If no step yields an
        /// IDataSourceProvider, the result is null.
        /// </summary>
        protected override object GetEditedObject(ITypeDescriptorContext context)
        {
            object curObj = null;
            var customTypeDescriptor = context.Instance as ICustomTypeDescriptor;
            if (customTypeDescriptor != null)
            {
                var dataSourceInstance = customTypeDescriptor.GetPropertyOwner(context.PropertyDescriptor) as IDataSourceProvider;
                if (dataSourceInstance != null)
                    return dataSourceInstance;

                if (customTypeDescriptor.GetPropertyOwner(context.PropertyDescriptor) is IItemObject itemObject)
                    dataSourceInstance = itemObject.Object as IDataSourceProvider;

                if (dataSourceInstance != null)
                    return dataSourceInstance;
            }
            else
                curObj = context.Instance as IDataSourceProvider;
            return curObj;
        }

        protected override object GetEditedObjectOnMultiple(ITypeDescriptorContext context, ObjectTypeDescriptor typeDesc)
        {
            object curObj = null;
            var primitivePropertyDescriptor = context.PropertyDescriptor as MergePropertyDescriptor;
            // For a merged descriptor the first merged descriptor stands for all, so the owner is
            // resolved through it; a descriptor that is not a CustomPropertyDescriptor falls back
            // to the object wrapped by typeDesc's item.
            if (((primitivePropertyDescriptor != null ? primitivePropertyDescriptor.FirstDescriptor : context.PropertyDescriptor) is CustomPropertyDescriptor curPropDescr))
            {
                if (curPropDescr.GetOwnerInstance(typeDesc.ItemObject) is IDataSourceProvider dataSourceInstance)
                    curObj = dataSourceInstance;
            }
            else
                curObj = typeDesc.ItemObject.Object as IDataSourceProvider;

            return curObj;
        }
    }
}
