/*
 * Caches an exchange product and its local TransformationMatrix per parent GlobalId, filled by
 * Register, read by TryGet, emptied by Clear.
 */
using Evos.Api.Model;
using Prisarix.Acad;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Db.Evos.Interface;

public interface IEvosParentProductCache
{
    void Register(GlobalId parentId, IExchangeProduct product, TransformationMatrix localTransform, bool skipChildInstances = false);

    bool IsAlreadyPopulated(GlobalId parentId);

    bool TryGet(GlobalId parentId, out IExchangeProduct product, out TransformationMatrix localTransform);

    void Clear();
}
