/*
 * Object whose structure can be rebuilt on request by a single method.
 */
namespace Prisarix.Acad;

public interface IDynamicStructure : IAcadObject
{
    void UpdateStructure();
}
