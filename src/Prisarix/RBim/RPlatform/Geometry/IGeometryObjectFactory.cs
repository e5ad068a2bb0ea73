namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Geometry Object Factory
    /// </summary>
    public interface IGeometryObjectFactory
    {
        /// <summary>
        /// Wraps a geometry object in the matching type of this layer, such as a solid or a mesh.
        /// </summary>
        IGeometryObject Get(IGeometryObject geometryObject);
    }

}
