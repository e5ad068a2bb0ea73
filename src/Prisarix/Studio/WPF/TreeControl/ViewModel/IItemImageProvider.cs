/*
 * Supplies the IImageSource image associated with a tree item view model.
 */
using Prisarix.Kit.ImageContainer;

namespace Prisarix.Studio.WPF.TreeControl.ViewModel
{
    public interface IItemImageProvider
    {
        IImageSource Image { get; }
    }
}
