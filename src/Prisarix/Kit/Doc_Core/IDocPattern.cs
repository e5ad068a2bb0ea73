/*
 * A categorised tree item with change notification that carries an editable mask string.
 */
using System.ComponentModel;
using Prisarix.Studio.Tree;

namespace Prisarix.Kit.Doc_Core
{
    public interface IDocPattern : IItem, ICategoryProvider, INotifyPropertyChanged
    {
        string Mask { get; set; }
    }
}
