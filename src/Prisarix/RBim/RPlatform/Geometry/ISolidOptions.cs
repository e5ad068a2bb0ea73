namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Options (material, graphics style) given to the solid factory when it creates a solid.
    /// </summary>
    public interface ISolidOptions
    {
    }
}
