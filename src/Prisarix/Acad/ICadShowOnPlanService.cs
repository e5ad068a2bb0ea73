/*
 * Shows objects on the plan, given by id or as nodes, either all at once or one after another.
 * ShowObjectSettings drives every call. The single-object call and both bulk calls report an
 * ErrCode.
 */
using System.Collections.Generic;
using Prisarix.Acad.Module;

namespace Prisarix.Acad;

public interface ICadShowOnPlanService
{
    void ShowOneAfterAnother(List<GlobalId> objectsIds, ShowObjectSettings settings);
    void ShowOnePlanAfterAnother(IEnumerable<GlobalId> objectsIds, ShowObjectSettings settings);
    ErrCode ShowObjects(IReadOnlyList<GlobalId> objectsIds, ShowObjectSettings settings);
    ErrCode ShowObjects(IEnumerable<IAcadNode> objects, ShowObjectSettings settings);
    ErrCode ShowObject(GlobalId objectId, ShowObjectSettings settings);
}
