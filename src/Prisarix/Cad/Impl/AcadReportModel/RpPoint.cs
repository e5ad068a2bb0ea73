/*
 * Wraps a native point as a report-model point with an id and a position. Position is converted
 * through the 2D interop point, so Z reads as 0 and written Z values are lost.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl.AcadReportModel
{
    /// <summary>
    /// Класс, описывающий точку
    /// </summary>
    public sealed class RpPoint : IRpPoint
    {
        private readonly IPoint _point;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="point">Нативная точка</param>
        public RpPoint(IPoint point)
        {
            Guard.ThrowIf.Argument.IsNull(point, nameof(point));

            _point = point;
        }

        /// <summary>
        /// Идентификатор
        /// </summary>
        public string Id
        {
            get
            {
                // The native id comes back through an out parameter.
                _point.GetId(out string id);
                return id;
            }
        }

        /// <summary>
        /// Позиция
        /// </summary>
        public Point3d Position
        {
            get
            {
                var point = _point.GetPos();
                return new Point3d(point.X, point.Y, 0);
            }
            set
            {
                // Setting (1, 2, 9) stores (1, 2), so the getter returns (1, 2, 0).
                var point = new Prisarix.Acad.Interop.Dto.Point2Dto(value.X, value.Y);
                _point.SetPos(point);
            }
        }
    }
}
