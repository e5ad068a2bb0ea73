/*
 * A view that keeps the node it belongs to, fixed at construction.
 */
namespace Prisarix.Acad.Objects.Views;

public class WoView
{
    public WoView(IAcadNode parent)
    {
        Parent = parent;
    }

    public IAcadNode Parent {get;}
}
