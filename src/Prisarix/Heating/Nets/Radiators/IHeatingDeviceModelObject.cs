/*
 * Joins a heating device with a building model object. It adds a read-only device model, a
 * balancing ring flag, device and room names, and a settable label.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Common.Nets;

namespace Prisarix.Heating.Nets.Radiators {
    public interface IHeatingDeviceModelObject: IHeatingDevice, ILocalResistanceObject,
        IBuildingModelObject
        {
        IBuildingModelObject DeviceModel { get; }
        bool IsBalancingRingProvider { get; }
        string DeviceName { get; }
        string RoomName { get; }
        string Label { get; set; }
    }
}
