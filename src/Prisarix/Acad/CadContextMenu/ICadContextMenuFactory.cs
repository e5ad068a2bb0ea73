/*
 * Produces an ICadContextMenu through its single Create method.
 */
namespace Prisarix.Acad.CadContextMenu;

public interface ICadContextMenuFactory
{
    ICadContextMenu Create();
}
