/*
 * Decides whether the line-creation menu applies. Support throws on a null collection and returns
 * true only when exactly one object is selected and it implements ITrainSupport, so an empty or
 * multi-object selection gives false.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prisarix.Electrica.AddIn.CadContextMenu.CreateTrain {
    /// <summary>
    /// Проверка возможности создания линии
    /// </summary>
    public sealed class CreateTrainCommandSupportChecker {
        public bool Support(ReadOnlyCollection<IAcadObject> objects) {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
            return objects.Count == 1 && objects.First() is ITrainSupport;
        }
    }
}
