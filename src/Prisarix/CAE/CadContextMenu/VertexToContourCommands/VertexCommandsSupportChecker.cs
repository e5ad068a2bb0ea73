/*
 * Allows vertex commands only for a non-null selection that holds exactly one object implementing
 * IAcadContour.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Utils;

namespace Prisarix.CAE.CadContextMenu.VertexToContourCommands
{
    /// <summary>
    /// Проверяет, что команду для контура можно отображать
    /// </summary>
    public sealed class VertexCommandsSupportChecker
    {
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            // A single null element fails the type test, so the result is false.
            return objects.Count == 1 && objects.FirstOrDefault() is IAcadContour;
        }
    }
}
