using Prisarix.NativeWrappersGenerator;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Dto
{
    /// <summary>
    /// Структура описывает отрезок сегмента сечения
    /// </summary>
    [NativeAPI]
    public struct ThreadSegment
    {
        /// <summary>
        /// Первая точка отрезка F
        /// </summary>
        public Point3d Pnt1;
        /// <summary>
        /// Вторая точка сегмента F
        /// </summary>
        public Point3d Pnt2;
    }
}
