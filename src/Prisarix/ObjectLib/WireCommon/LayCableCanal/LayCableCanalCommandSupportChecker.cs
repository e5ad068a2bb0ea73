/*
 * Decides whether cable canal laying applies to a selection.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;

namespace Prisarix.ObjectLib.WireCommon.LayCableCanal
{
    using System.Linq;
    using Prisarix.CAE.RoomsAndFloors;
    using Extensions;
    using Guard;

    public sealed class LayCableCanalCommandSupportChecker
    {
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            ThrowIf.Argument.IsNull(objects, nameof(objects));
            // All is true for an empty collection, so the emptiness test is what rejects an empty
            // selection. Otherwise every object must be a room contour.
            return objects.All(o => o is IRoomContour) && !objects.IsEmpty();
        }
    }
}
