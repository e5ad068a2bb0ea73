using Prisarix.Acad.Interop.Dto;
using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Интерфейс для работы с линией
    /// </summary>
    [NativeAPI]
    public interface ILine : IWidget, IObject
    {
        /// <summary>
        /// Устанавливает начальную точку объекта линия
        /// </summary>
        /// <param name="point2Dto">Координата точки</param>
        void SetPos(Point2Dto point2Dto);

        /// <summary>
        /// Выдаёт конечной координате точки линии
        /// </summary>
        /// <returns>Координата точки</returns>
        Point2Dto GetEndPos();

        /// <summary>
        /// Устанавливает конечных координат для линии
        /// </summary>
        /// <param name="point2Dto">Координата точки</param>
        void SetEndPos(Point2Dto point2Dto);
    }
}
