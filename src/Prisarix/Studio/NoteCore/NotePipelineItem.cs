/*
 * A node of a note pattern tree whose processing output is its child pipeline items' outputs,
 * concatenated in child order. Text is re-declared only to attach editor attributes: a localized
 * caption, first position and serialization. The context menu lets the user add string or
 * string-list children, and remove the node itself when the parent allows it.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.NoteCore
{
    public class NotePipelineItem : NoteItem
    {
        [Property(Text = PlatformLocalizationDictionary.Действие)]
        [PropertyOrder(0)]
        [ItemPropertySerializable]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// True when the node has no NotePattern as its main parent, so detached nodes behave as if
        /// their pattern were still loading.
        /// </summary>
        protected bool IsLoading
        {
            get
            {
                NotePattern parent = MainParent as NotePattern;
                if (parent == null)
                {
                    return true;
                }
                return parent.IsLoading;
            }
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            // A read-only view gets an empty menu. Otherwise, adding a string and a string list
            // are always offered, and removal only when AllowRemove holds.
            List<ContextMenuCommandItem> list = new List<ContextMenuCommandItem>();
            if (isReadOnly)
            {
                return list;
            }
            ContextMenuCommandItem contextMenuCommandItem = new ContextMenuCommandItem("_addString", KitLocalizationDictionary.ДобавитьСтроку.GetLocalizedString(), null, null);
            contextMenuCommandItem.Image = Prisarix.Platform.Images.Add;
            contextMenuCommandItem.ClickDelegate = AddStringClick;
            list.Add(contextMenuCommandItem);
            ContextMenuCommandItem contextMenuCommandItem2 = new ContextMenuCommandItem("_addStringList", KitLocalizationDictionary.ДобавитьСписокСтрок.GetLocalizedString(), null, null);
            contextMenuCommandItem2.Image = Prisarix.Platform.Images.AddList;
            contextMenuCommandItem2.ClickDelegate += AddStringListClick;
            contextMenuCommandItem2.DisplayStyle = ItemDisplayStyle.Image;
            list.Add(contextMenuCommandItem2);
            if (AllowRemove)
            {
                ContextMenuCommandItem contextMenuCommandItem3 = new ContextMenuCommandItem("_remove", PlatformLocalizationDictionary.Удалить, null, null);
                contextMenuCommandItem3.Image = Prisarix.Platform.Images.Remove;
                contextMenuCommandItem3.ClickDelegate = RemoveClick;
                contextMenuCommandItem3.DisplayStyle = ItemDisplayStyle.Image;
                list.Add(contextMenuCommandItem3);
            }
            return list;
        }

        /// <summary>
        /// The parent NoteItem decides. A node with no parent, or whose parent is some other kind
        /// of composite, can always be removed.
        /// </summary>
        protected bool AllowRemove
        {
            get
            {
                NoteItem noteItem = Parent as NoteItem;
                if (noteItem == null)
                {
                    return true;
                }
                return noteItem.AllowRemoveChild(this);
            }
        }

        private void AddStringListClick(MenuItemClickEventArgs eventArgs)
        {
            NoteStringListItem item = new NoteStringListItem();
            Children.Add(item);
        }

        private void AddStringClick(MenuItemClickEventArgs eventArgs)
        {
            NoteStringItem item = new NoteStringItem();
            Children.Add(item);
        }

        /// <summary>
        /// Only children that are NotePipelineItems contribute; other children are skipped.
        /// Subclasses can override this to produce their own lines.
        /// </summary>
        public virtual List<string> Process(object obj)
        {
            List<string> list = new List<string>();
            foreach (NotePipelineItem item in Children.OfType<NotePipelineItem>())
            {
                list.AddRange(item.Process(obj));
            }
            return list;
        }

        private void RemoveClick(MenuItemClickEventArgs eventArgs)
        {
            // A node with no parent has nothing to be removed from, so the click does nothing.
            IItemComposite parent = Parent;
            if (parent == null)
            {
                return;
            }
            parent.Children.Remove(this);
        }
    }
}
