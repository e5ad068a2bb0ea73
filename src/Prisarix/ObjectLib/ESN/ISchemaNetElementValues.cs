using Prisarix.CAE;
using Prisarix.Common.Nets;

namespace Prisarix.ObjectLib.ESN
{
    /// <summary>
    /// Values printed on a single-line diagram element. All are strings, already formatted for
    /// output.
    /// </summary>
    public interface ISchemaNetElementValues
    {
        /// <summary>
        ///     Тип силовой сборки
        /// </summary>
        string PowerAssemblyType { get; set; }

        /// <summary>
        ///     Обозначение в составе
        /// </summary>
        string BuildingBlockMark { get; set; }

        /// <summary>
        ///     Номинальный ток, указанный в БД
        /// </summary>
        string INom { get; set; }

        /// <summary>
        ///     Тип автомата
        /// </summary>
        string CircuitBreakerType { get; set; }

        /// <summary>
        ///     Номинальный ток расцепителя
        /// </summary>
        string ElectromagneticChuckINom { get; set; }

        /// <summary>
        ///     Ток уставки отсечки max
        /// </summary>
        string ElectromagneticChuckIStart { get; set; }

        /// <summary>
        ///     Отстройка от пусковых токов
        /// </summary>
        string ThermalReleaseDeviceINom { get; set; }

        /// <summary>
        ///     Тип электроприемника
        /// </summary>
        string Consumer_Type { get; set; }

        /// <summary>
        ///     Установленная мощность
        /// </summary>
        string Consumer_Power { get; set; }

        /// <summary>
        ///     Наименование потребителя
        /// </summary>
        string Consumer_Name { get; set; }

        /// <summary>
        /// Type of the switching unit shown on the element.
        /// </summary>
        string SwitchingUnitType { get; set; }

        /// <summary>
        /// Consumer position mark on the diagram.
        /// </summary>
        string Consumer_Position
        {
            get;
            set;
        }
    }
}
