/*
 * Edits collection properties of data objects in the property grid. EditValue remembers the owning
 * object's data source, which is then used to pick new items. Child-field collections forbid
 * adding the same object twice, while list-field collections allow it. Primitive collections are
 * edited in a primitive editor form and complex ones in the collection editor form, each shown
 * over the dialog stack.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using Prisarix.Design;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using ItemCreator = Prisarix.Studio.Tree.ItemCreator;

namespace Prisarix.Data
{
    public sealed class DataCollectionEditor : CollectionEditorBase
    {
        private readonly IDialogStack _dialogStack = CwPlatform.ResolveNotNull<IDialogStack>();

        public override object EditValue(ICustomTypeDescriptor customTypeDescriptor,
            PropertyDescriptor propertyDescriptor, object value)
        {
            if(customTypeDescriptor == null || propertyDescriptor == null)
                return base.EditValue(customTypeDescriptor, propertyDescriptor, value);

            // The owner must be a DataObject. Its data source is kept in _dataSource, which
            // CreateItem reads later, so EditValue has to run before any item is created.
            _dataSource = ((DataObject)customTypeDescriptor.GetPropertyOwner(propertyDescriptor)).DataSource;
            var customPropertyDescriptor = propertyDescriptor as CollectionPropertyDescriptor;
            if(customPropertyDescriptor?.ItemProperty is DataFieldChild)
                CanAddObjectTwice = false;

            if (customPropertyDescriptor?.ItemProperty is DataFieldList)
                CanAddObjectTwice = true;

            return base.EditValue(customTypeDescriptor, propertyDescriptor, value);
        }

        protected override Prisarix.Studio.Tree.IItem CreateItem()
        {
            // The user picks each new item from the remembered data source, among objects of the
            // item type.
            return _dataSource.UserSelect(ItemType.Type, -1);
        }
        IDataSource _dataSource;

        //Добавление примитивного типа для редактора
        protected override object EditPrimitive(object value, CollectionPropertyDescriptor pd)
        {
            var editor = new PrimitiveCollectionEditorForm {ItemType = ItemType.Type};

            // The wrapped values are unwrapped into a plain array, because that is what the
            // primitive form edits.
            var collection = new object[pd.Collection.Collection.Count];

            int i = 0;
            foreach (ReflectionItemObject itemObject in pd.Collection.Collection)
            {
                collection[i] = itemObject.Object;
                i++;
            }
            editor.Values = collection;

            editor.ShowDialogOnOwner(_dialogStack);

            // The new list has the same runtime type as the original collection and is filled with
            // the edited values, each wrapped by ItemObjectCreator. This list is returned however
            // the dialog was closed.
            var list = Activator.CreateInstance(pd.Collection.Collection.GetType()) as IList;

            foreach (object o in (object[])editor.Values)
            {
                list.Add(ItemObjectCreator.CreateItemObject(o));
            }

            return list;
            
        }

        //Добавление комплексного типа для редактора
        protected override object EditComplex(object value, CollectionPropertyDescriptor pd)
        {
            using (var editor = new CollectionEditorForm())
            {
                editor.ItemCreator = CreateItem;
                editor.ItemCopier = Copier;
                editor.Items = pd.Collection.Collection;
                editor.CanAddObjectTwice = _canAddObjectTwice;

                // The edited items are returned only when the dialog closes with OK; otherwise the
                // original value is returned unchanged.
                return editor.ShowDialogOnOwner(_dialogStack) == System.Windows.Forms.DialogResult.OK
                           ? editor.Items
                           : value;
            }
        }
    }
}
