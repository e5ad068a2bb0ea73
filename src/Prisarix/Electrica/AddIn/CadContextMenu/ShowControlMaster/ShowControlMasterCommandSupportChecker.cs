/*
 * Accepts exactly one selected object that is an IControlPortObject. The count test runs first, so
 * objects[0] is never read from an empty collection.
 */
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.CadContextMenu.ShowControlMaster
{
    public sealed class ShowControlMasterCommandSupportChecker
    {
        public bool Support([NotNull] ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects);

            return objects.Count == 1 && objects[0] is Prisarix.SCS.IControlPortObject;
        }
    }
}
