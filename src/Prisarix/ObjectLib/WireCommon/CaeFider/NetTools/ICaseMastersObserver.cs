/*
 * Returns the case masters of an object. The processed list comes in read-only, while the cycled
 * list is a mutable IList, so an implementation can add to it.
 */
using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.NetTools;

public interface ICaseMastersObserver
{
    IReadOnlyList<IAcadObject> GetCaseMasters(IAcadObject obj, IReadOnlyList<IAcadObject> processedObjects, IList<IAcadObject> cycledObjects);
}
