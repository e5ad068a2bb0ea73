using Prisarix.CAE;
using Prisarix.Reflection;

namespace Prisarix.OPS.AddIn.Reports.DistanceStartDeviceReport
{
    /// <summary>
    /// Конфигурационные данные документа устройств дистанционного пуска.
    /// </summary>
    public sealed class RemoteStartDeviceConfig : Config
    {
        /// <summary>
        /// Тип сортировки записей таблицы.
        /// </summary>
        [ColumnInfo(Name = nameof(SortingType))]
        public RemoteStartDeviceSortingType SortingType { get; set; }
    }
}
