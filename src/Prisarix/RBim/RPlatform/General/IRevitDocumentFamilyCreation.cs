/*
 * Face-based instance creation like in IRevitDocumentCreation, but the location here is a Point3D,
 * not a Position3D.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitDocumentFamilyCreation
    {
        IRevitFamilyInstance NewFamilyInstance(IElementReference face, Point3D location, Vector3D referenceDirection, IRevitFamilySymbol symbol);
    }
}
