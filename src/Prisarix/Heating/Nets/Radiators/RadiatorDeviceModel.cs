using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// Модель прибора.
    /// </summary>
    public sealed class RadiatorDeviceModel : ConnectorModel, IHeatingDeviceModelObject
    {
        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        /// <param name="owner">Владелец.</param>
        /// <param name="viewCreator">Объект, создающий объекты отображения для объекта.</param>
        /// <param name="deviceModel">Модель устройства.</param>
        public RadiatorDeviceModel(GlobalId owner, IBuildingModelObjectViewCreator viewCreator, IBuildingModelObject deviceModel, bool isBalancingRingProvider) : base(owner, viewCreator)
        {
            // The device model is fixed at construction. The balancing-ring flag can be changed
            // later through its setter.
            this.DeviceModel = deviceModel;
            this.IsBalancingRingProvider = isBalancingRingProvider;
        }
        
        /// <summary>
        /// Используется ли штекал для балансировочного кольца на данный момент.
        /// </summary>
        public bool IsBalancingRingProvider { get; set; }

        /// <summary>
        /// Первое значение бетта-коэффициента.
        /// </summary>
        public double BetaCoefficient1 { get; set; }

        /// <summary>
        /// Второе значение бетта-коэффициента.
        /// </summary>
        public double BetaCoefficient2 { get; set; }

        /// <summary>
        /// Коэффициент местного сопротивления.
        /// </summary>
        public double LocalResistanceCoefficient { get; set; }

        /// <summary>
        /// Теплосъём прибора.
        /// </summary>
        public double Heat { get; set; }

        /// <summary>
        /// Объём теплоносителя в приборе.
        /// </summary>
        public double Volume { get; set; }

        /// <summary>
        /// Модель прибора.
        /// </summary>
        public IBuildingModelObject DeviceModel { get; }

        /// <summary>
        /// Нормативный тепловой поток.
        /// </summary>
        public double NominalHeatFlowDensity { get; set; }

        /// <summary>
        /// Показатель степени.
        /// </summary>
        public double N { get; set; }

        /// <summary>
        /// Показатель степени теплового напора.
        /// </summary>
        public double P { get; set; }

        /// <summary>
        /// Наименование прибора.
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Коэффициент затекания.
        /// </summary>
        public double FlowingFactor { get; set; }

        /// <summary>
        /// Имя помещения.
        /// </summary>
        public string RoomName { get; set; }
        
        /// <summary>
        /// Метка.
        /// </summary>
        public string Label { get; set; }
    }
}
