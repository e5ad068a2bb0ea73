namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Utils
    /// </summary>
    public interface ISolidUtils
    {
        /// <summary>
        /// Create transform
        /// </summary>
        /// <param name="solid">Solid</param>
        /// <param name="transform">Transform transform</param>
        /// <returns>
        /// Solid
        /// </returns>
        ISolid CreateTransformed(ISolid solid, ITransform transform);
    }
}
