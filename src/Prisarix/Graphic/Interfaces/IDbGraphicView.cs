using System.Collections.Generic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Geometry3d;

namespace Prisarix.Graphic.Interfaces
{
    /// <summary>
    /// 3d-вид графического объекта
    /// </summary>
    public interface IDbGraphicView
    {
        /// <summary>
        /// Имя 3d вида
        /// </summary>
        string ViewName { get; }

        /// <summary>
        /// Сущности создающие 3d-вид
        /// </summary>
        List<IShellEntity> ViewEntities { get; }

        /// <summary>
        /// Габарит 3d-вид
        /// </summary>
        BoundBox3d BoundBox { get; }

        /// <summary>
        /// Distinguishes the default 3D view from a plain 3D view.
        /// </summary>
        DbGraphicViews ViewType { get; }
    }
}
