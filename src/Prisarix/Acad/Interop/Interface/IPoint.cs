using Prisarix.Acad.Interop.Dto;
using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Интерфейс для работы с точкой
    /// </summary>
    [NativeAPI]
    public interface IPoint : IWidget, IObject
    {
        /// <summary>
        /// Смещает элементы директории и его владельца в дочерних элементах по заданным координата
        /// </summary>
        /// <param name="point2Dto">Координата, по которой осуществляется смещение</param>

        void SetPos(Point2Dto point2Dto);
    }
}
