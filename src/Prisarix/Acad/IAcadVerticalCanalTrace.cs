/*
 * Node of a vertical canal trace that rebuilds its structure and reports fixed ends.
 */
namespace Prisarix.Acad;

public interface IAcadVerticalCanalTrace : IAcadNode
{
    void UpdateStructure();
    bool IsUpFixed { get; }
    bool IsDownFixed { get; }
}
