/*
 * Decides whether a context-menu command for a composite object may be shown: the selection must
 * hold exactly one object that implements IAcadComplex but not ISchemaObject.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.CAE.CadContextMenu
{
    /// <summary>
    /// Проверяет, что команду для составного объекта можно отображать
    /// </summary>
    public sealed class ComplexElementsCommandsSupportChecker
    {
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            // Empty and multi-object selections both return false, so the command only ever
            // applies to a single object.
            if (objects.Count != 1)
            {
                return false;
            }

            IAcadObject acadObject = objects.First();

            var acadComplex = acadObject as IAcadComplex;

            return acadComplex != null && acadComplex is not ISchemaObject;
        }
    }
}
