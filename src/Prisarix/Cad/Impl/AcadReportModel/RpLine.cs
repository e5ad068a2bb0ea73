/*
 * Wraps a native line as a report-model line, exposing its id, start and end points. Both points
 * go through the 2D interop point: reads set Z to 0, and writes ignore Z.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl.AcadReportModel
{
    /// <summary>
    /// Класс, описывающий линию
    /// </summary>
    public sealed class RpLine : IRpLine
    {
        /// <summary>
        /// Native line that all members forward to; it is never null after construction.
        /// </summary>
        private readonly ILine _line;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="line">Нативная линия</param>
        public RpLine(ILine line)
        {
            Guard.ThrowIf.Argument.IsNull(line, nameof(line));

            _line = line;
        }

        /// <summary>
        /// Идентификатор
        /// </summary>
        public string Id
        {
            get
            {
                // The id comes back through an out parameter.
                _line.GetId(out string id);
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
                var point = _line.GetPos();
                return new Point3d(point.X, point.Y, 0);
            }
            set
            {
                var point = new Prisarix.Acad.Interop.Dto.Point2Dto(value.X, value.Y);
                _line.SetPos(point);
            }
        }

        /// <summary>
        /// Конечная позиция
        /// </summary>
        public Point3d EndPosition
        {
            get
            {
                var point = _line.GetEndPos();
                return new Point3d(point.X, point.Y, 0);
            }
            set
            {
                // Only X and Y are sent, so an end of (8, 2, 5) reads back as (8, 2, 0).
                _line.SetEndPos(new Prisarix.Acad.Interop.Dto.Point2Dto(value.X, value.Y));
            }
        }
    }
}
