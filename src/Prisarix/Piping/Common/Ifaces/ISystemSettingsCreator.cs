using System;

namespace Prisarix.Piping.Common.Ifaces
{
    /// <summary>
    /// Создает параметры системы
    /// </summary>
    public interface ISystemSettingsCreator
    {
        /// <summary>
        /// Создает параметры системы
        /// </summary>
        IWsSystemBaseSettings CreateSystemSettings();

        /// <summary>
        /// Возвращает тип параметров
        /// </summary>
        Type GetSystemSettingsType();
    }
}
