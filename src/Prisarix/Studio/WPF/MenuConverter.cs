/*
 * Turns a ContextMenuCommandItem tree into WPF menu controls. Command items become MenuItems with
 * a click handler, and separators become Separators. Groups become MenuItems whose children are
 * built recursively with the same selected items and tree control. Any other command type yields
 * null, which a parent group skips.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Kit.ImageContainer;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Studio.WPF;

/// <summary>
/// Объект конвертирования меню
/// </summary>
public static class MenuConverter
{
    #region ContextMenuCommandItem

    #region Методы

    #region CreateMenuItem

    /// <summary>
    /// Создать пункт меню
    /// </summary>
    /// <param name="menuItem">Пункт меню</param>
    /// <param name="items">Выбранные элементы</param>
    /// <param name="treeControl">Контрол дерева</param>
    public static Control? CreateMenuItem(ContextMenuCommandItem menuItem, List<IItem>? items = null, ITreeControl? treeControl = null)
    {
        // Stays null for unhandled command types, which also skips the Enabled copy at the end.
        Control? result = null;
        switch (menuItem.CommandType)
        {
            case ContextMenuCommandItemType.CommandItem:
                var menuItemControl = new MenuItem
                {
                    Icon = new Image {Source = CwPlatform.ResolveNotNull<Prisarix.Utils.IImageSourceCache>().GetImage(menuItem.Image)?.ToImageSource(), Height = 16, Width = 16},
                    Header = menuItem.Text,
                    Uid = menuItem.AutomationId
                };
                result = menuItemControl;

                // Each click builds fresh MenuItemClickEventArgs from the items and tree control
                // captured here, so changes made to that list before the click are seen by the
                // delegates.
                menuItemControl.Click += (s, e) =>
                {
                    try
                    {
                        // Exceptions from either delegate are logged and swallowed. If
                        // BeforeClickDelegate throws, ClickDelegate does not run.
                        menuItem.BeforeClickDelegate?.Invoke(new MenuItemClickEventArgs(items, treeControl));
                        menuItem.ClickDelegate.Invoke(new MenuItemClickEventArgs(items, treeControl));
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex);
                    }
                };

                break;

            case ContextMenuCommandItemType.Separator:
                result = new Separator();
                break;

            case ContextMenuCommandItemType.CommandGroup:
                // Unlike command items, the group icon gets no fixed 16 by 16 size.
                var menuRootControl = new MenuItem {Icon = new Image {Source = CwPlatform.ResolveNotNull<Prisarix.Utils.IImageSourceCache>().GetImage(menuItem.Image)?.ToImageSource()},
                    Header = menuItem.Text};

                result = menuRootControl;

                foreach (var item in menuItem.CommandItems)
                {
                    // Child items are built with the selected items, so their click arguments
                    // carry the same item list.
                    var controlForAdd = CreateMenuItem(item, items, treeControl);
                    if (controlForAdd is not null)
                    {
                        menuRootControl.Items.Add(controlForAdd);
                    }
                }

                break;
        }

        if (result is not null)
        {
            // Applied to every non-null result, groups included, from the item's own Enabled flag,
            // after any children were added.
            result.IsEnabled = menuItem.Enabled;
        }

        return result;
    }

    #endregion CreateMenuItem

    #endregion Методы

    #endregion ContextMenuCommandItem
}
