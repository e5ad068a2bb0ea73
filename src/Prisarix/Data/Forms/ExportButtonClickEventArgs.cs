using System;
using System.Collections.Generic;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.Forms;

/// <summary>
/// The export button click event arguments
/// </summary>
public class ExportButtonClickEventArgs : EventArgs
{
    /// <summary>
    /// Init a new instance <see cref="ExportButtonClickEventArgs"/>
    /// </summary>
    /// <param name="items">Select items</param>
    public ExportButtonClickEventArgs(IItem[] items)
    {
        // The array is kept as passed, without copying.
        Items = items;
    }

    /// <summary>
    /// Return the exportable objects array
    /// </summary>
    public IExportable[] ExportableObjects
    {
        // Builds a new array on every access, keeping only the items that implement IExportable,
        // in their original order.
        get
        {
            List<IExportable> objects = new();

            foreach (IItem item in Items)
            {
                if (item is IExportable exportable)
                {
                    objects.Add(exportable);
                }
            }
            return objects.ToArray();
        }
    }

    /// <summary>
    /// Return the filtered item array
    /// </summary>
    public IItem[] Items
    {
        get;
    }
}
