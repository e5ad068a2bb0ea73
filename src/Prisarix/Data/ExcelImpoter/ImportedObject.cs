/*
 * Tree item that wraps an imported IItem together with its import status for display. Text,
 * Description and Category pass straight through to the wrapped object. The constructor subscribes
 * to events so that a conflict change refreshes the icons and a text or category change refreshes
 * the node. Icons combine the status kind with a conflict marker, and category nodes summarise
 * their children as conflicted or correct. The remove commands detach nodes from their parent and
 * set Removed.
 */
namespace Prisarix.Data.ExcelImpoter
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Localization;
    using Prisarix.Platform;
    using Prisarix.Platform.Localization;
    using Prisarix.Studio.Localization;
    using Prisarix.Studio.Tree;

    public class ImportedObject : Item
    {
        public ImportObjectStatus Status { get; }
        public IItem Object { get; }

        /// <summary>
        /// The wrapped object must implement ICategoryProvider and INotifyPropertyChanged,
        /// otherwise the casts throw InvalidCastException. The anonymous handlers cannot be
        /// detached, so the status and the object keep this wrapper reachable while they live.
        /// </summary>
        public ImportedObject(ImportObjectStatus status, IItem realObject)
        {
            Status = status;
            Status.ObjectConflictedChanged += delegate { OnImagesChanged(); };

            Object = realObject;
            ((ICategoryProvider)Object).CategoryChanged += delegate { OnCategoryChanged(); };
            ((INotifyPropertyChanged)Object).PropertyChanged += delegate(object obj, PropertyChangedEventArgs eventHandler)
            {
                // Only a change to the property named Text is forwarded; other property changes do
                // not refresh the node.
                if (eventHandler.PropertyName == nameof(Text))
                {
                    OnTextChanged();
                }
            };
        }



        public override string Text
        {
            get => Object.Text;
            set => Object.Text = value;
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            // Appends the single-element remove command to the base commands.
            var list = base.GetMenuItems(isReadOnly);
            var menuItem = new ContextMenuCommandItem("_removeElement", StudioKitLocalizationDictionary.УдалитьЭлемент.GetLocalizedString())
            {
                ClickDelegate = RemoveChildDelegate,
                Image = Prisarix.Platform.Images.DeleteButton
            };
            list.Add(menuItem);
            return list;
        }

        protected virtual void RemoveChildDelegate(MenuItemClickEventArgs eventArgs)
        {
            // The node is marked Removed even when it had no parent to detach from.
            Parent?.Children.Remove(this);
            Removed = true;
        }


        public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
        {
            // This multi-select overload calls the single-item base overload, so the list holds
            // the base commands for one item plus the remove-all command.
            var list = base.GetMenuItems(isReadOnly);
            var menuItem = new ContextMenuCommandItem("_removeAll", DataBaseLocalizationDictionary.УдалитьВсе.GetLocalizedString())
            {
                ClickDelegate = RemoveChildrenDelegate,
                Image = Prisarix.Platform.Images.DeleteButton
            };

            list.Add(menuItem);
            return list;
        }

        protected virtual void RemoveChildrenDelegate(MenuItemClickEventArgs eventArgs)
        {
            // Each selected item is detached from its own parent, but only ImportedObject items
            // get Removed set.
            foreach (var item in eventArgs.Items)
            {
                item.Parent?.Children.Remove(item);

                if (item is ImportedObject importedObject)
                {
                    importedObject.Removed = true;
                }
            }
        }

        public override IEnumerable<Enum> Images
        {
            get
            {
                var images = new List<Enum>();
                // Any status other than New, Update or Deleted throws ArgumentOutOfRangeException.
                switch (Status.ObjectStatus)
                {
                    case ImportObjectType.New:
                        images.Add(Data.Images.NewElement);
                        break;
                    case ImportObjectType.Update:
                        images.Add(Data.Images.ExistingElement);
                        break;
                    case ImportObjectType.Deleted:
                        images.Add(Data.Images.Delete);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // The second icon shows whether the status is conflicted.
                images.Add(Status.IsConflicted ? Data.Images.DescriptionAndWarnings : Data.Images.Description);
                return images;
            }
        }

        /// <summary>
        /// A category is shown as conflicted when any child has the conflicted icon or the
        /// description-with-warnings icon, so one conflicted child among ten is enough. A null
        /// children list gives null, and an empty list gives the correct-object icon.
        /// </summary>
        public IEnumerable<Enum>? ResolveImageForCategory(IEnumerable<IItemResolvableForCategories>? children)
        {
            if (children == null)
                return null;
            if (children.Any(child => child.Images.Contains(Data.Images.ConflictedObject) || child.Images.Contains(Data.Images.DescriptionAndWarnings)))
                return new List<Enum> { Data.Images.ConflictedObject };
            return new List<Enum> { Data.Images.CorrectObject };
        }

        public override string Description
        {
            get => Object.Description;
            set => Object.Description = value;
        }

        public override string Category
        {
            get => ((ICategoryProvider)Object).Category;
            set => ((ICategoryProvider)Object).Category = value;
        }

        /// <summary>
        /// Set by both remove commands after the node is detached.
        /// </summary>
        public bool Removed { get; set; }
    }
}
