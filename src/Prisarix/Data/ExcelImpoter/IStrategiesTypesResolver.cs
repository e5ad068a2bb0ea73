using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;


namespace Prisarix.Data.ExcelImpoter
{
    /// <summary>
    /// Интервейс для получения стратегий по типу
    /// </summary>
    internal interface IStrategiesTypesResolver
    {
        /// <summary>
        /// Получить стратегии для типа данных
        /// </summary>
        /// <param name="column">Колонка</param>
        /// <param name="importProfileBase">Профиль импорта</param>
        List<IColumnImportStrategy> GetColumnStrategiesByType(ColumnDataFieldImportProfile column, ImportProfileBase importProfileBase);

        /// <summary>
        /// Получить стратегию по умолчанию для типа данных
        /// </summary>
        /// <param name="column">Колонка</param>
        /// <param name="importProfileBase">Профиль импорта</param>
        IColumnImportStrategy GetDefaultColumnStrategyByType(ColumnDataFieldImportProfile column, ImportProfileBase importProfileBase);

        /// <summary>
        /// Получить тип стратегии по ее имени
        /// </summary>
        /// <param name="strategyId">Имя ам. типа старетгии</param>
        /// <returns>Тип стратегии</returns>
        Type GetStrategyTypeByName(string strategyId);
    }
}
