using System;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>Editor tree menu command items.</summary>
internal static class MenuItems
{
    /// <summary>A clickable item; the <paramref name="image"/> is optional.</summary>
    public static ContextMenuCommandItem Item(
        string name, object text, Enum? image, MenuItemClickDelegate click)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.IsNull(click);
        // A null image leaves the item's image as it was.
        return new ContextMenuCommandItem(name, text, click).WithImage(image);
    }

    /// <summary>The dropdown head of a menu.</summary>
    public static ContextMenuCommandItem DropDown(string name, object text, Enum image = null)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(text);
        return new ContextMenuCommandItem(name, text)
        {
            CommandType = ContextMenuCommandItemType.DropDown
        }.WithImage(image);
    }

    /// <summary>For an item text which is not a <see cref="Enum"/> message.</summary>
    public static string Verbatim(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        // Doubling underscores keeps WPF from reading one as an access key, so "a_b" shows as
        // typed.
        return name.Replace("_", "__");
    }

    private static ContextMenuCommandItem WithImage(
        this ContextMenuCommandItem item, Enum? image)
    {
        if (image != null)
            item.Image = image;
        return item;
    }
}
