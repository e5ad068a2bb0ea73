namespace Prisarix.Piping.Common.SelectEquipment
{
    /// <summary>
    /// Параметры для оборудования определенные в классе IDeviceNodeParams
    /// которые вычисляются в ручную либо с помощью автоматического подбора.
    /// </summary>
    /// <seealso cref="Prisarix.Piping.Common.SelectEquipment.IDeviceNode" />
    public interface ICalcDeviceNode : IDeviceNode
    {
        /// <summary>
        ///  Флаг автоматического подбора.
        /// </summary>
        bool AutoSelect { get; set; }
        /// <summary>
        ///  Флаг автоматического подбора оборудования, если справочное
        /// оборудование не выбрано.
        /// </summary>
        bool IsAutoSelected { get; set; }
    }
}
