/*
 * Opens dialogs that edit a collection property, either as a list of primitive values or as a list
 * of complex objects wrapped as items. Both dialogs are shown through a dialog stack resolved from
 * the platform when the editor is constructed. StaticCollectionEditor reuses the complex path with
 * collection changes banned in the form.
 */
using System;
using System.Collections;
using System.Windows;
using JetBrains.Annotations;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using System.Windows.Forms;

namespace Prisarix.Design
{
    public class CollectionEditor : CollectionEditorBase
    {
        private readonly IDialogStack _dialogStack = CwPlatform.ResolveNotNull<IDialogStack>();

        public virtual bool AllowModifyCollection
        {
            get { return true; }
        }

        private object CreateNewObject()
        {
            // The item type must have a public parameterless constructor, or Activator throws.
            object obj = Activator.CreateInstance(ItemType.Type);

            return obj;
        }

        protected override IItem CreateItem()
        {
            // When no item type is set, the fallback is a localized string, which is not an IItem,
            // so the method returns null.
            object obj = ItemType.Type != null ? ItemObjectCreator.CreateItemObject(CreateNewObject()) : StudioKitLocalizationDictionary.НеЗаданТип.GetLocalizedString();
            return obj as IItem;
        }

        protected override object EditPrimitive(object value, CollectionPropertyDescriptor pd)
        {
            PrimitiveCollectionEditorForm form = new()
            {
                ItemType = ItemType.Type
            };
            object[] values = new object[pd.Collection.Collection.Count];
            int i = 0;
            // Every element must be a ReflectionItemObject, or the foreach cast throws. The
            // wrapped objects are unwrapped into a plain array for the form.
            foreach (ReflectionItemObject item in pd.Collection.Collection)
            {
                values[i] = item.Object;
                i++;
            }
            form.Values = values;
            form.ShowDialogOnOwner(_dialogStack);

            // The result is a new list of the same runtime type as the original collection, so
            // that type needs a parameterless constructor. It is refilled by wrapping each edited
            // value again.
            var result = Activator.CreateInstance(pd.Collection.Collection.GetType()) as IList;
            foreach (object item in (object[])form.Values)
            {
                result.Add(ItemObjectCreator.CreateItemObject(item));
            }
            return result;
        }

        protected override object EditComplex(object value, CollectionPropertyDescriptor pd)
        {
            using CollectionEditorForm form = new();
            form.ItemCreator = CreateItem;
            form.ItemCopier = Copier;
            form.Items = pd.Collection.Collection;
            form.CanAddObjectTwice = _canAddObjectTwice;
            if (!AllowModifyCollection)
                form.BanCollectionChange();
            // Any result other than OK returns the incoming value unchanged; only OK returns the
            // form's edited items.
            return form.ShowDialogOnOwner(_dialogStack) != System.Windows.Forms.DialogResult.OK ? value : form.Items;
        }
    }

    public sealed class StaticCollectionEditor : CollectionEditor
    {
        public override bool AllowModifyCollection => false;
    }
}
