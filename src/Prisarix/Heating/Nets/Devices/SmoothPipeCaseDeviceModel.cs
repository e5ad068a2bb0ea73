/*
 * Wraps a building-model object as a connector that carries heating data for one device: whether
 * it provides a balancing ring, its local resistance coefficient, heat, volume, device and room
 * names and label. The constructor hands owner and view creator to the base, and every value
 * except DeviceModel can be changed afterwards.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.Nets.Devices
{
    public sealed class SmoothPipeCaseDeviceModel : ConnectorModel, IHeatingDeviceModelObject
    {
        #region constructors

        public SmoothPipeCaseDeviceModel(GlobalId owner, IBuildingModelObjectViewCreator viewCreator,
            IBuildingModelObject deviceModel, bool isBalancingRingProvider)
            : base(owner, viewCreator)
        {
            DeviceModel = deviceModel;
            IsBalancingRingProvider = isBalancingRingProvider;
        }

        #endregion

        #region properties

        public bool IsBalancingRingProvider { get; set; }

        public double LocalResistanceCoefficient { get; set; }

        public double Heat { get; set; }

        public double Volume { get; set; }

        /// <summary>
        /// Fixed at construction; the constructor does not reject null here.
        /// </summary>
        public IBuildingModelObject DeviceModel { get; }

        public string DeviceName { get; set; }

        public string RoomName { get; set; }
        public string Label { get; set; }

        #endregion
    }
}
