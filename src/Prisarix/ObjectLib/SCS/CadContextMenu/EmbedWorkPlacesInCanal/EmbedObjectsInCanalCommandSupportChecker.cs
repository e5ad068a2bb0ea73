/*
 * Decides whether the embed-in-canal command applies to a selection. It returns true only when the
 * selection is non-empty and every object is a room contour; a null selection throws.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;

namespace Prisarix.ObjectLib.SCS.CadContextMenu.EmbedWorkPlacesInCanal
{
    public sealed class EmbedObjectsInCanalCommandSupportChecker
    {
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            // All returns true on an empty collection, so an empty selection passes the first test
            // and fails the IsEmpty check.
            return objects.All(o => o is IRoomContour)
                   && !objects.IsEmpty();
        }
    }
}
