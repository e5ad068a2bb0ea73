/*
 * Loads an object into a net by id, and saves an object with a deep-save flag and a paper id.
 */
namespace Prisarix.Acad;

public interface INetObjectSerializer
{
    IAcadObject LoadObject(IAcadNet net, GlobalId id);
    void SaveObject(IAcadObject obj, bool deepSave, int paperId);
}
