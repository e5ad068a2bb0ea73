/*
 * Stores a block ObjectId through a setter and returns it through a getter.
 */
namespace Prisarix.Acad.CadWoIfaces;

public interface IViewBlockRef
{
    void SetBlockId(ObjectId id);
    ObjectId GetBlockId();
}
