/*
 * Declares a control that can be told which rect-property item to select.
 */
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Kit.RectPropertyControl
{
    public interface IRectPropertyControl
    {
        void SelectItem(IRectPropertyItem item);
    }
}
