/*
 * Flags whether objects can be added, removed, moved up or moved down.
 */
namespace Prisarix.Acad;

public interface IStructureCompose
{
    bool IsCanAddToObj { get; }
    bool IsCanRemoveObj { get; }
    bool IsCanUpObj { get; }
    bool IsCanDownObj { get; }
}
