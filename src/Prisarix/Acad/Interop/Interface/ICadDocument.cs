using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Интерфейс доступа к документу AutoCAD
    /// </summary>
    [NativeAPI]
    public interface ICadDocument : IObject
    {
        /// <summary>
        /// Сделать его активным
        /// </summary>
        void SetAsCurDocument();

        /// <summary>
        /// Получить базу данных AutoCAD
        /// </summary>
        nint GetDataBase();

        /// <summary>
        /// Получить интерфейс для контроля потоков в AutoCAD
        /// </summary>
        ILockDocument GetLock();
    }
}
