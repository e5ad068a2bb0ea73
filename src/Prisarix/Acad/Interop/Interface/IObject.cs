using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Общий интерфейс для объектов AutoCAD с контролем жизни объекта (Dst)
    /// </summary>
    [NativeAPI]
    public interface IObject
    {
        /// <summary>
        /// Увеличить счётчик используемого этим приложением данного объекта в AutoCAD
        /// </summary>
        /// <returns> Количество применений</returns>
        int AddRef();

        /// <summary>
        /// Уменьшить счётчик используемого этим приложением данного объекта в AutoCAD
        /// </summary>
        /// <returns> Количество применений</returns>
        int Release();
    }
}
