using Prisarix.NativeWrappersGenerator;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Dto
{
    /// <summary>
    /// Структура с информацией для интерфейса IAcadCpTest F
    /// </summary>
    [NativeAPI]
    public struct WoCpInfo
    {
        /// <summary>
        /// Координаты сечения
        /// </summary>
        public Point3d CpPos;
        /// <summary>
        /// Индекс сечения
        /// </summary>
        public int CpInd;
        /// <summary>
        /// Идентификатор AutoCAD F
        /// </summary>
        public ObjectId WoId;
    }
}
