using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Revit GeometryObject
    /// </summary>
    public interface IGeometryObject
    {
        /// <summary>
        /// 获取曲线的样式
        /// </summary>
        /// <returns>
        /// 获取曲线的样式
        /// </returns>
        RevitElementId GetGraphicStyleCategory(IRevitDocument document);
    }
}
