using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Типизированный объект AutoCAD для работы с блоком как объект
    /// </summary>
    [NativeAPI]
    public interface ICadEntityWrp : IObject
    {
        /// <summary>
        /// Удаляет объект
        /// </summary>
        void DeleteEntity();
    }
}
