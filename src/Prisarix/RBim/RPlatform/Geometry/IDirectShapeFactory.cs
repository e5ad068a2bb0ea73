/*
 * Creates direct shapes under a category, and tests or wraps existing elements as direct shapes.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Geometry
{
    public interface IDirectShapeFactory
    {
        IDirectShape CreateElement(IRevitDocument document, RevitElementId categoryId);

        bool IsSuitable(IRevitElement revitElement);

        IDirectShape Get(IRevitElement revitElement);
    }
}
