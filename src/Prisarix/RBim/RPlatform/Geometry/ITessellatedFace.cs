namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// A planar face made from an outer loop of vertices, added to a tessellated shape builder.
    /// </summary>
    public interface ITessellatedFace
    {
    }
}
