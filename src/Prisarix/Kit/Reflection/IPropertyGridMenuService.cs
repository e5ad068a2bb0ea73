/*
 * Declares one call that gathers grid button commands for a list of selected objects.
 */
using Prisarix.Studio.Forms;
using System.Collections.Generic;

namespace Prisarix.Kit.Reflection
{
    public interface IPropertyGridMenuService
    {
        IEnumerable<PropertyGridButtonCommandItem> CollectButtons(List<object> objects);
    }
}
