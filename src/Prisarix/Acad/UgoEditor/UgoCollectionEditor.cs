/*
 * Property-grid collection editor for UGO objects. Complex collections are edited in a modal
 * CollectionEditorForm that creates each new item through CreateItem, building it in the net of
 * the property's owner. Primitive collections are edited as a flat array of values and rebuilt
 * into a new collection of the same runtime type. Both dialogs are shown through the dialog stack.
 * Subclasses can adjust each new instance in OnCreateNewObject.
 */
using System.Collections.Generic;
using Prisarix.Design;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.Acad.UgoEditor
{
	public class UgoCollectionEditor : CollectionEditorBase
	{
		private readonly IDialogStack _dialogStack = CwPlatform.ResolveNotNull<IDialogStack>();
		public UgoCollectionEditor()
		{ }

		private object CreateNewObject()
		{
			var objectCreator = new ObjectEditorInstanceCreator();
			// PropertyDescriptor must be a CustomPropertyDescriptor, or the cast throws; the
			// owner's object decides which net creates the item.
			var newInstance = objectCreator.CreateInstance(((CustomPropertyDescriptor)PropertyDescriptor).Owner.Object, ItemType.Type);
			// The hook runs only when an instance was actually created.
			if (newInstance != null) OnCreateNewObject(newInstance);	
			return newInstance;
		}

		protected virtual void OnCreateNewObject(object newInstance)
		{}


		protected override IItem? CreateItem()
		{
			// With a known item type, the freshly created object is wrapped as an item object.
			return (ItemType.Type != null
				? ItemObjectCreator.CreateItemObject(CreateNewObject())
				: (object)StudioKitLocalizationDictionary.Object.GetLocalizedString()) as IItem;
		}

		protected override object? EditPrimitive(object value, CollectionPropertyDescriptor pd)
		{
			var form = new PrimitiveCollectionEditorForm
			           {
				           ItemType = ItemType.Type
			           };

			var vals = new object[pd.Collection.Collection.Count];
			int i = 0;
			// Each element is a ReflectionItemObject; its inner values are copied into the array
			// in collection order.
			foreach (ReflectionItemObject ri in pd.Collection.Collection)
			{
				vals[i] = ri.Object;
				i++;
			}
			form.Values = vals;
			form.ShowDialogOnOwner(_dialogStack);

			// The new collection has the same runtime type as the edited one and holds re-wrapped
			// values from the form.
			var newColl = System.Activator.CreateInstance(pd.Collection.Collection.GetType()) as System.Collections.IList;
			foreach (var v in (object[])form.Values)
			{
				newColl.Add(ItemObjectCreator.CreateItemObject(v));
			}
			return newColl;
		}

		protected override object EditComplex(object value, CollectionPropertyDescriptor pd)
		{
			using(var editorForm = new CollectionEditorForm())
			{
				editorForm.ItemCreator = CreateItem;
				editorForm.ItemCopier = Copier;
				editorForm.Items = pd.Collection.Collection;
				editorForm.CanAddObjectTwice = _canAddObjectTwice;
				var res = editorForm.ShowDialogOnOwner(_dialogStack);
				// On any result other than OK, the original value is returned unchanged.
				return res != System.Windows.Forms.DialogResult.OK ? value : editorForm.Items;
			}
		}
	}
}
