/*
 * Supplies property-grid dropdown values for a property of type T: the distinct, sorted values
 * that property has across all objects of the same type in the owning data source.
 * GetStandardValues records the property name in _propertyName before handing off to the base
 * class. GetValues reads that field and returns an empty list until it is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.PropertyGrid.Merge;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    public class DbCurrentFieldValueListConverter<T> : DbValueListConverterBase<T>
    {
        string _propertyName;

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var md = context.PropertyDescriptor as MergePropertyDescriptor;

            // With a merged descriptor from a multi-selection, the first descriptor supplies the
            // property name. Without a CustomPropertyDescriptor, an empty collection is returned.
            var pd = (md != null ? md.FirstDescriptor : context.PropertyDescriptor) as CustomPropertyDescriptor;

            if (pd == null)
                return GetStandartValuesCollection(context, new List<T>());

            _propertyName = pd.ItemProperty.PropertyName;

            return base.GetStandardValues(context);
        }

        protected override List<T> GetValues(object dataObject)
        {
            var idp = dataObject as IDataSourceProvider;

            var result = new List<T>();

            if (idp == null)
                return result;

            var itemObject = idp as IItemObject;
            // Uses the runtime type of the wrapped object for item objects, otherwise the object's
            // own type. That type selects both the typed source and the property that is read.
            var dataObjectType = itemObject?.Object.GetType() ?? dataObject.GetType();

            if(string.IsNullOrEmpty(_propertyName))
                return result;

            var dataSource = idp.DataSource;
            if(dataSource == null)
                return result;

            var typedSource = dataSource.DataTypedSources[dataObjectType];
            var propType = dataObjectType.GetProperty(_propertyName);

            if (typedSource == null || propType == null) 
                return result;

            // Each object of that type adds its value only if it is not already in the list, so
            // the result holds distinct values, which are then sorted in place.
            foreach (var dataField in typedSource.DataObjects)
            {
                var v = (T)propType.GetValue(dataField.Object, null);
                if (!result.Contains(v))
                    result.Add(v);
            }

            result.InsertionSort();

            return result;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Returning false lets the user type values that are not in the list.
            return false;
        }
    }
}
