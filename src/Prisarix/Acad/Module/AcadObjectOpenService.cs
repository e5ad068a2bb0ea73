/*
 * Opens an object by GlobalId in a fresh net on each call, returning null when the object is
 * missing or is not a T.
 */
using Prisarix.Acad.Net;
using Prisarix.Utils;

namespace Prisarix.Acad.Module;

[Component]
public sealed class AcadObjectOpenService : IAcadObjectOpenService {
    private readonly IAcadNetFactory _netFactory;

    public AcadObjectOpenService(IAcadNetFactory netFactory) => _netFactory = netFactory;

    public T OpenObject<T>(GlobalId acId) where T : class, IAcadObject => _netFactory.NewNet().OpenObject(acId) as T;
}
