/*
 * Checks whether an id refers to a live object, either in general or by kind.
 */
namespace Prisarix.Acad;

public interface IObjectLiveValidator
{
    bool IsObjectAlive(GlobalId id);
    bool IsAliveWo(GlobalId id);
    bool IsAliveDo(GlobalId id);
}
