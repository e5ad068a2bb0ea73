namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// GeometryInstance
    /// </summary>
    public interface IGeometryInstance : IGeometryObject
    {
        /// <summary>
        /// This is a transformed form of the base geometry returned by GetSymbolGeometry.
        /// Returns a geometry element containing the transformed base geometry of a geometry instance. This geometry is transformed into the coordinate system of the geometry instance
        /// </summary>
        /// <returns>
        /// The geometry.
        /// </returns>
        IGeometryElement GetInstanceGeometry();

        /// <summary>
        /// This returns the base geometry of the family symbol in family coordinates.
        /// Returns a geometry element containing the geometry of the symbol associated with the instance. This symbol must be associated with a Family Instance, Detail Component, or Annotation Symbol. This geometry does not have any coordinate transform applied; it is in the coordinate system of the family document. It will not be updated if changes are made to the instance.
        /// </summary>
        /// <returns>
        /// The geometry element.
        /// </returns>
        IGeometryElement GetSymbolGeometry();
    }

}
