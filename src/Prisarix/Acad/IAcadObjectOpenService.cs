/*
 * Opens an object of a requested type from its global id.
 */
namespace Prisarix.Acad;

public interface IAcadObjectOpenService
{
    T OpenObject<T>(GlobalId acId) where T : class, IAcadObject;
}
