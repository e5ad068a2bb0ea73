/*
 * Plug-in tree item with a category and change notification that exposes its extensions and a
 * settable assembly.
 */
using System.ComponentModel;
using System.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Core;

public interface IPlugIn : IItem, ICategoryProvider, INotifyPropertyChanged
{
    IExtension[] Extensions { get; }
    Assembly Assembly { get; set; }
}
