/*
 * A control that also holds child controls, exposing their collection and an AddControl method
 * that returns a control.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Forms
{
    public interface IControlComposite : IControl, IItem, ICategoryProvider, System.ComponentModel.INotifyPropertyChanged, IItemComposite
    {
        IControlCollection Controls { get; }
        IControl AddControl();
    }
}
