/*
 * Wraps one native context menu made by the native factory. It appends command items and nested
 * popups to that menu and exposes its handle for display.
 */
using System;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.Acad.CadContextMenu;

public sealed class CadContextMenuImpl : ICadContextMenu
{
    private readonly IWoContextMenuFactory _woContextMenuFactory;
    private readonly IWoContextMenu _woContextMenu;

    public CadContextMenuImpl(IWoContextMenuFactory woContextMenuFactory)
    {
        Guard.ThrowIf.Argument.IsNull(woContextMenuFactory, nameof(woContextMenuFactory));
        _woContextMenuFactory = woContextMenuFactory;
        // A null native menu fails construction immediately rather than at the first append.
        _woContextMenu = woContextMenuFactory.CreateMenu() ??
                         throw new NullReferenceException();
    }

    public void AppendMenuItem(int index, string label)
    {
        Guard.ThrowIf.Argument.IsNull(label, nameof(label));

        _woContextMenu.AppendMenuItem(index, label);
    }

    /// <summary>
    /// Each popup is a new wrapper with its own native menu, attached here by handle and returned
    /// so further items can be appended to it.
    /// </summary>
    public ICadContextMenu AppendPopupMenuItem(string label)
    {
        Guard.ThrowIf.Argument.IsNull(label, nameof(label));

        var menu = new CadContextMenuImpl(_woContextMenuFactory);

        _woContextMenu.AppendPopupMenuItem(label, menu.GetHmenu());

        return menu;
    }

    public uint GetHmenu()
    {
        return _woContextMenu.GetHmenu();
    }

    /// <summary>
    /// Deletes only this wrapper's native menu; popups returned by AppendPopupMenuItem are separate
    /// wrappers with their own Dispose.
    /// </summary>
    public void Dispose()
    {
        _woContextMenuFactory.DeleteMenu(_woContextMenu);
    }
}
