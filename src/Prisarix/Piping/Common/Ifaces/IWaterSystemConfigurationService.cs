using System.Collections.Generic;

namespace Prisarix.Piping.Common.Ifaces
{
    /// <summary>
    /// Keeps the pipe configurations, each a system, a pipe, an insulation and an insulation
    /// thickness.
    /// </summary>
    public interface IWaterSystemConfigurationService
    {
        /// <summary>
        /// Возвращает список имён конфигураций
        /// </summary>
        /// <returns></returns>
        List<string> GetWaterSystemConfigurationNames();

        /// <summary>
        /// Возвращает распределение water систем по их типам
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<Piping.Common.WaterSystems.IWaterTubeConfiguration> WaterSystemsByType();

        /// <summary>
        /// Возвращает конфигурацию по Id
        /// </summary>
        /// <param name="сonfigurationId"></param>
        /// <returns></returns>
        Piping.Common.WaterSystems.IWaterTubeConfiguration GetConfiguration(int сonfigurationId);

        /// <summary>
        /// Возвращает конфигурацию по характеристикам
        /// </summary>
        /// <param name="systemId">Id системы</param>
        /// <param name="dbId">Id трубопровода из разбора трубопровода</param>
        /// <param name="insulationDbId">Id изоляции</param>
        /// <param name="insulationThickness">Толщина изоляции</param>
        /// <returns></returns>
        Piping.Common.WaterSystems.IWaterTubeConfiguration GetConfigurationByProps(int systemId, int dbId, int insulationDbId, double insulationThickness);
        /// <summary>
        /// Load and Save read and write the configuration set. Load takes an explicit path.
        /// </summary>
        void Load(string path);
        void Save();
        /// <summary>
        /// Adds a configuration to the set. The change is persisted only by Save.
        /// </summary>
        void AddConfiguration(Piping.Common.WaterSystems.IWaterTubeConfiguration addedConfiguration);
        /// <summary>
        /// Removes a configuration from the set. The change is persisted only by Save.
        /// </summary>
        void RemoveConfiguration(Piping.Common.WaterSystems.IWaterTubeConfiguration selectedConfiguration);
        /// <summary>
        /// Re-applies the configuration settings after edits.
        /// </summary>
        void UpdateConfigurationSettings();
    }
}
