/*
 * Produces a simplified IGraphicView from an original one.
 */
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.Simplifier
{
    public interface IGraphicViewSimplifyTool
    {
        IGraphicView Simplify(IGraphicView originalGraphicView);
    }
}
