/*
 * Builds planes and sketch planes from a normal direction and an origin point on the plane.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Geometry
{
    public interface IPlaneFactory
    {
        /// <summary>
        /// 创建平面对象。
        /// </summary>
        /// <param name="normal">平面的法线方向</param>
        /// <param name="origin">平面上的一个点</param>
        IPlane CreateByNormalAndOrigin(Vector3D normal, Position3D origin);
        /// <summary>
        /// Unlike CreateByNormalAndOrigin, this takes a document and returns a sketch plane
        /// element.
        /// </summary>
        IRevitSketchPlane CreateSketchPlaneByNormalAndOrigin(IRevitDocument document, Vector3D normal, Position3D origin);
    }
}
