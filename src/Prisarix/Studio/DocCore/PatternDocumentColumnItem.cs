/*
 * A column of a pattern's document part, with serialized visibility, width and tag settings.
 * Renaming goes through a rename editor: the new Text is stored, and every table column anywhere
 * in the owning DocPattern's Structure that referred to the old name is pointed at the new one.
 * Its only context-menu command detaches the column from its parent.
 */
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;

namespace Prisarix.Studio.DocCore
{

	[ItemSerializable]
	public class PatternDocumentColumnItem : Item
	{

        [Property(Text = KitLocalizationDictionary.ОтображатьВДокументе)]
		[ItemPropertySerializable]
        [PropertyOrder(2)]
		public Boolean Visible { get; set; } = true;

        [Property(Text = KitLocalizationDictionary.РазмерКолонкиВДокументе)]
        [ItemPropertySerializable]
        [PropertyOrder(3)]
        public Int32 Width { get; set; } = 10;

        /// <summary>
        /// This uses the same PropertyOrder value, 3, as Width.
        /// </summary>
        [Property(Text = KitLocalizationDictionary.Tag_ИмяКолонкиВШаблонеДокумента_)]
        [ItemPropertySerializable]
        [PropertyOrder(3)]
        public String? Tag { get; set; } = string.Empty;

		public PatternDocumentColumnItem()
		{
			this.Text = KitLocalizationDictionary.Колонка.GetLocalizedString();
			// This overrides the empty-string initializer, so a freshly created column has a null
			// Tag.
			this.Tag = null;
		}

		public override IEnumerable<Enum> Images
		{
			get { return new List<Enum> { Platform.Images.Column }; }
		}

		[Property(Text = PlatformLocalizationDictionary.Name, EditorType = typeof(RenameEditor)), PropertyOrder(1)]
		[ItemPropertySerializable]
		public override string? Text { get => base.Text; set { base.Text = value; } }

		/// <summary>
		/// This formats the localized template with the column's current Text as argument 0, so it
		/// shows the name before the rename is applied.
		/// </summary>
		public String TextRenameDescription => String.Format(KitLocalizationDictionary.ДляКолонкиДокумента__0__.GetLocalizedString(), Text);

		/// <summary>
		/// Text is set before the tree walk, and the walk starts at the pattern's Structure.
		/// MainParent must be a DocPattern; otherwise the null-forgiving access throws a
		/// NullReferenceException after Text has already changed.
		/// </summary>
		public void RenameText(String oldValue, String newValue)
		{
			Text = newValue;
			var pattern = MainParent as DocPattern;
			RenameTextInGroup(pattern!.Structure, oldValue, newValue);
		}

		/// <summary>
		/// This is a depth-first walk. A child that is a PatternTableColumnItem whose
		/// DocumentColumn equals oldValue (exact, case-sensitive match) receives newValue. Any
		/// child that is also composite is descended into, so columns at every depth are updated.
		/// </summary>
		private void RenameTextInGroup(IItemComposite composite, String oldValue, String newValue)
		{
			foreach (var item in composite.Children)
			{
				var column = item as PatternTableColumnItem;
				if (column != null)
				{
					if (column.DocumentColumn == oldValue) { column.DocumentColumn = newValue; }
				}

				var subComposite = item as IItemComposite;
				if (subComposite != null)
				{
					RenameTextInGroup(subComposite, oldValue, newValue);
				}
			}
		}

		public String? ColumnName { get; set; }

		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			var lst = new List<ContextMenuCommandItem>();

			var itemRemove = new ContextMenuCommandItem("_removeColumn", KitLocalizationDictionary.УдалитьКолонку.GetLocalizedString())
			{
				Image = Platform.Images.Remove,
				ClickDelegate = RemoveColumnClick,
				DisplayStyle = ItemDisplayStyle.Image
			};

			lst.Add(itemRemove);

			return lst;
		}

        /// <summary>
        /// A column with no parent is left as it is. Otherwise it is removed from its parent's
        /// Children.
        /// </summary>
        private void RemoveColumnClick(MenuItemClickEventArgs eventArgs)
        {
            IItemComposite? parent = Parent;
            if (parent == null)
            {
                return;
            }
            parent.Children.Remove(this);
        }
    }
}
