using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Revit Plane
    /// </summary>
    public interface IPlane
    {
        /// <summary>
        /// Get reference
        /// </summary>
        /// <param name="document">Document</param>
        /// <returns>
        /// Reference
        /// </returns>
        IElementReference GetReference(IRevitDocument document);
    }
}
