using Prisarix.Acad;
using Prisarix.CAE.SettingsAddIns;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс описывает методы, доступные для сохранения/получения параметров системных настроек.
    /// </summary>
    public interface ICommonSystemSettings
    {
        /// <summary>
        /// Текущие системные настройки.
        /// </summary>
        ISystemSettings SystemSettings { get; }

        /// <summary>
        /// Записывает текущие настройки в xml файл.
        /// </summary>
		void Save();
    }
}
