/*
 * Enables the route-wire command only for a single selected object. An ICaeSubFiderObjects needs a
 * non-empty Fiders collection; any other object must be an IFidersShell.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.CadContextMenu.RouteWire
{
    public sealed class RouteWireCommandSupportChecker
    {
        public bool Support([NotNull] ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects);
            if (objects.Count != 1)
            {
                return false;
            }

            var firstObj = objects.First();
            var fiderObj = firstObj as ICaeSubFiderObjects;
            return fiderObj != null ? fiderObj.Fiders.Count > 0 : firstObj is IFidersShell;
        }
    }
}
