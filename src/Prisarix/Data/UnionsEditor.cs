/*
 * Edits a collection property of a data object in a dialog, and for collections tied to a related
 * data field, deletes the related rows the user took out. EditValue stores the data object, its
 * data source and the field, then hands editing to the base collection editor; the dialogs
 * themselves are in EditPrimitive and EditComplex. CreateItem reads the stored data source, so
 * EditValue has to run before it. After editing, rows of the item type whose relation field points
 * at the edited object, but which are not in the result, are removed from their typed source.
 */
using System;
using System.ComponentModel;
using Prisarix.Design;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.PropertyGrid.Merge;
using Prisarix.Studio.Tree;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.Utils;

namespace Prisarix.Data
{
    public class UnionsEditor : CollectionEditorBase
    {
        /// <summary>
        /// These three fields are set on each EditValue call and read later by CreateItem and the
        /// removal step; they are null until the first edit.
        /// </summary>
        private IDataSource _dataSource;
        private IDataObject _dataObject;
        private DataFieldChild _dataField;
        /// <summary>
        /// This is resolved once in the constructor and used as the owner stack for both dialogs.
        /// </summary>
        private readonly IDialogStack _dialogStack;

        /// <summary>
        /// Copies the wrapped objects into an array, shows the primitive editor, and builds a new
        /// collection of the original collection's type from form.Values, wrapping each value back
        /// into an item object.
        /// </summary>
        protected override object EditPrimitive(object value, CollectionPropertyDescriptor pd)
        {
            PrimitiveCollectionEditorForm form = new PrimitiveCollectionEditorForm
            {
                ItemType = ItemType.Type
            };
            object[] vals = new object[pd.Collection.Collection.Count];

            int i = 0;
            foreach (ReflectionItemObject prop in pd.Collection.Collection)
            {
                vals[i] = prop.Object;
                i++;
            }
            form.Values = vals;

            form.ShowDialogOnOwner(_dialogStack);

            // Activator needs the collection type to have a public parameterless constructor.
            System.Collections.IList collection = Activator.CreateInstance(pd.Collection.Collection.GetType()) as System.Collections.IList;

            foreach (object obj in (object[])form.Values)
            {
                collection.Add(ItemObjectCreator.CreateItemObject(obj));
            }

            return collection;
        }

        protected override object EditComplex(object value, CollectionPropertyDescriptor pd)
        {
            using (CollectionEditorForm form = new CollectionEditorForm())
            {
                form.ItemCreator = CreateItem;
                form.ItemCopier = Copier;
                form.Items = pd.Collection.Collection;
                form.CanAddObjectTwice = _canAddObjectTwice;
                // Any dialog result other than OK keeps the original value and drops the edits.
                if (form.ShowDialogOnOwner(_dialogStack) != System.Windows.Forms.DialogResult.OK)
                    return value;

                return form.Items;
            }
        }

        public override object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            _dataObject = customTypeDescriptor.GetPropertyOwner(propertyDescriptor) as IDataObject;
            _dataSource = ((IDataSourceProvider)_dataObject).DataSource;
            // If the item property is not a DataFieldChild, _dataField is null, and the value
            // comes back without any dialog being opened.
            _dataField = ((CustomPropertyDescriptor)(propertyDescriptor as CollectionPropertyDescriptor))
                .ItemProperty as DataFieldChild;
            if (_dataField != null)
            {
                // Duplicates are disallowed, and copies go through CopyItem, so a copied row is
                // cloned inside its own typed source.
                CanAddObjectTwice = false;
                Copier = CopyItem;
                value = base.EditValue(customTypeDescriptor, propertyDescriptor, value);
                System.Collections.IList selectedValues = value as System.Collections.IList;
                DataTypedSource typedSource = (DataTypedSource)_dataSource.GetDataTypedSource(ItemType as IDataType);
                System.Collections.Generic.List<DataObject> lst = new System.Collections.Generic.List<DataObject>();
                foreach (DataObject obj in typedSource.DataObjects)
                {
                    // A row belongs to the edited object only when its RelationField value is that
                    // same object by reference; for example, with rows R1 and R2 pointing at it
                    // and only R1 left in the result, R2 ends up in lst.
                    if (((IItemProperty)obj.DataType.DataFieldsParent[_dataField.RelationField]).GetValue(obj) == _dataObject)
                    {
                        lst.Add(obj);
                        foreach (object o in selectedValues)
                        {
                            // This is a reference comparison as well; a row still present in the
                            // result undoes its earlier Add.
                            if (o == obj)
                                lst.Remove(obj);
                        }
                    }
                }

                // Removal waits until the scan ends, so the typed source is not changed while its
                // DataObjects are being enumerated.
                foreach (DataObject o in lst)
                {
                    typedSource.RemoveDataObject(o);
                }
                return value;
            }
            return value;
        }

        public UnionsEditor()
        {
            _dialogStack = CwPlatform.ResolveNotNull<IDialogStack>();
        }

        protected override IItem CreateItem()
        {
            // Uses the _dataSource from the latest EditValue call and adds the new row directly to
            // the typed source for the item type.
            return _dataSource.GetDataTypedSource(ItemType as IDataType).AddNewDataObject();
        }

        private IItem CopyItem(IItem item)
        {
            var dataObjectToCopy = item as DataObject;
            var dataTypedSource = dataObjectToCopy?.DataTypedSource;
            // Items that are not DataObjects, and DataObjects with no typed source, fail this
            // guard.
            Guard.ThrowIf.Variable.IsNull(dataTypedSource, nameof(dataTypedSource));
            if (dataTypedSource == null)
                return null;

            // The clone is made by the typed source that owns the original row.
            return dataTypedSource.CloneDataObject(dataObjectToCopy);
        }
    }
}
