/*
 * Converts an array of context-menu command descriptions into WinForms tool strip items. Submenus
 * are handled by recursion, so each nested command list becomes the drop-down items of its parent.
 * Convert collects the top-level items, while CreateMenuItem builds one item and appends it to
 * whichever list it is handed. The same imageOnly flag and tree control are passed down to every
 * level.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Studio.Forms
{
    public static class ContextMenuConverter
    {
        public static ToolStripItem[] Convert(ContextMenuCommandItem[] contextMenuCommandItems, bool imageOnly, ITreeControl treeControl = null)
        {
            var list = new List<ToolStripItem>();
            foreach (var contextMenuCommandItem in contextMenuCommandItems)
            {
                CreateMenuItem(contextMenuCommandItem, list, imageOnly, treeControl);
            }

            return list.ToArray();
        }

        /// <summary>
        /// items is the non-generic IList so one method can fill both the top-level List and a
        /// submenu's DropDownItems collection; a command type the switch does not match leaves
        /// toolStrip null and adds nothing.
        /// </summary>
        private static void CreateMenuItem(ContextMenuCommandItem menuItem, System.Collections.IList items, bool imageOnly, ITreeControl treeControl)
        {
            ToolStripItem? toolStrip = null;
            switch (menuItem.CommandType)
            {
                case ContextMenuCommandItemType.CommandItem:
                    {
                        toolStrip = new ToolStripButton(menuItem.Text, ImageUtils.BitmapSourceToBitmap(CwPlatform.ResolveNotNull<IImageSourceCache>().GetImage(menuItem.Image)));
                        toolStrip.Click += (sender, _) =>
                                               {
                                                   // ClickDelegate is read when the button is clicked,
                                                   // not when it is built, and the call always gets an
                                                   // empty item list and the tree control given to
                                                   // Convert, which may be null.
                                                   var menuClick = menuItem.ClickDelegate;
                                                   menuClick.Invoke(new MenuItemClickEventArgs(new List<IItem>(), treeControl, null));
                                               };

                        ((ToolStripButton)toolStrip).CheckOnClick = menuItem.CheckOnClick;
                        ((ToolStripButton)toolStrip).Checked = menuItem.Checked;
                        // A command with no image keeps its text visible; otherwise the text moves
                        // to the tooltip and AutomationId becomes the accessible name.
                        if (imageOnly && menuItem.Image != null)
                        {
                            toolStrip.DisplayStyle = ToolStripItemDisplayStyle.Image;
                            toolStrip.ToolTipText = menuItem.Text;
                            toolStrip.AccessibleName = menuItem.AutomationId;
                        }
                        break;
                    }

                case ContextMenuCommandItemType.Separator:
                    toolStrip = new ToolStripSeparator();
                    break;

                case ContextMenuCommandItemType.SubMenu:
                    {
                        toolStrip = new ToolStripMenuItem(menuItem.Text, ImageUtils.BitmapSourceToBitmap(CwPlatform.ResolveNotNull<IImageSourceCache>().GetImage(menuItem.Image)));

                        // Unlike a command button, a submenu switches to image-only whenever
                        // imageOnly is set, even without an image.
                        if (imageOnly)
                        {
                            toolStrip.DisplayStyle = ToolStripItemDisplayStyle.Image;
                            toolStrip.ToolTipText = menuItem.Text;
                        }

                        foreach (var ci in menuItem.CommandItems)
                        {
                            CreateMenuItem(ci, ((ToolStripMenuItem)toolStrip).DropDownItems, imageOnly, treeControl);
                        }

                        break;
                    }
            }
            if (toolStrip != null)
            {
                items.Add(toolStrip);
            }
        }
    }
}
