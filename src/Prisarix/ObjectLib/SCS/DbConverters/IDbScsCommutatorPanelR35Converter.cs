using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.DbConverters
{
    /// <summary>
    /// Интерфейс конвертера БД из r3.5 в r4.0 для <see cref="ScsCommutatorPanel"/>.
    /// </summary>
    public interface IDbScsCommutatorPanelR35Converter
    {
        /// <summary>
        /// Конвертировать БД из r3.5 в r4.0 для <see cref="ScsCommutatorPanelR35"/>.
        /// </summary>
        void Convert();
    }
}
