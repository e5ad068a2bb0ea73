using System.Windows.Controls;

using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Reflection;

namespace Prisarix.Data
{
    /// <summary>
    /// Интерфейс стратегии для импорта значения колонки
    /// </summary>
    public interface IColumnImportStrategy
    {
        /// <summary>
        /// Имя стратегии
        /// </summary>
        string StrategyName { get; }

        /// <summary>
        /// Описание стратегии
        /// </summary>
        string StrategyDescription { get; }

        /// <summary>
        /// Имеет ли стратегия UI ля расширения
        /// </summary>
        bool IsCustomisable { get; }

        /// <summary>
        /// UI ля расширения
        /// </summary>
        Control CustomiseControl { get; }

        /// <summary>
        /// Инициализация стратегии
        /// </summary>
        /// <param name="column">Столбец</param>
        /// <param name="importProfileBase">Профиль, к которому принадлежит данная стратегия</param>
        void InitializeStrategy(ColumnDataFieldImportProfile column, IImportProfileBase importProfileBase);

        /// <summary>
        /// Получить значение
        /// </summary>
        bool GetValue(IColumnImportStrategyParams strategyParams, out object value);

        /// <summary>
        /// Ошибка
        /// </summary>
        bool HasError { get; }

        /// <summary>
        /// Описание ошибки
        /// </summary>
        string ErrorDescription { get; }

        /// <summary>
        /// Получить значение, которое было задано в самом начале - ConstantValue
        /// </summary>
        /// <param name="oldValue">Старое значение</param>
        /// <returns>Значение</returns>
        object ConvertBack(object oldValue);
    }
}
