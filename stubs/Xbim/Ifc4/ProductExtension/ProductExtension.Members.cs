// Stand-in for Xbim, written from the callers: spatial decomposition of spatial structure elements.
namespace Xbim.Ifc4.ProductExtension
{
    public abstract partial class IfcSpatialStructureElement
    {
        /// <summary>
        /// Aggregates the child (a storey in a building, a space in a storey) under this element,
        /// reusing its first aggregation.
        /// </summary>
        public void AddToSpatialDecomposition(IfcSpatialStructureElement child) => AddDecomposingObject(child);
    }
}
