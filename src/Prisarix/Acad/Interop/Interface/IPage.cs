using Prisarix.Acad.Interop.SmartPtr;
using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Интерфейс для работы с листом
    /// </summary>
    [NativeAPI]
    public interface IPage : IBlock, IWidget, IObject
    {
        /// <summary>
        /// Выдаёт документ, на котором находится данный лист
        /// </summary>
        CwDocumentPtr GetDocument();

        /// <summary>
        /// Выдать номер листа
        /// </summary>
        /// <returns>Номер</returns>
        int GetNumber();

        /// <summary>
        /// Установить номер листа
        /// </summary>
        /// <param name="number">Номер</param>
        /// <returns>код ошибки</returns>
        ErrCode SetNumber(int number);
    }
}
