/*
 * Composite tree item holding the plug-in collection, with a category and change notification.
 */
using System.ComponentModel;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Core;

public interface IPlugInSystem : IItemComposite, ICategoryProvider, INotifyPropertyChanged
{
    IItemCollection<IPlugIn> PlugIns { get; }
}
