/*
 * Works out the water temperature entering every object of a heating network and gives unnumbered
 * devices a number. CalcNetwork runs three steps in order. First it sets each object's air
 * temperature, where a room value overrides the network default. Next it walks every circulating
 * ring from the feed temperature, subtracting each object's loss, and collects one temperature and
 * flow sample per ring pass. It then blends those samples into one inlet temperature per object.
 * Last, it numbers the devices found in the rings.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Extensions;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers;

internal sealed class HeatCalculator : IHeatingHeatCalculator, IHeatingCalcNetworkCalculator
{
    public void CalcNetwork(IHeatingCalcNetwork network)
    {
        SetAirTemperatureForModelObjects(network);
        CalcObjectsInTemperature(network.Rings, network.Input.FeedTemperature);
        NumerateDevices(network.Rings);
    }

    public void SetAirTemperatureForModelObjects(IHeatingCalcNetwork network)
    {
        foreach (var modelObject in network.ModelObjects)
        {
            modelObject.AirTemperature = network.Input.AirTemperature;

            // The owning element is opened and its MainOwner is taken as the room. A value set in
            // that room's heating extension replaces the network-wide air temperature assigned
            // just above.
            var room = network.Input.Net.OpenObject(modelObject.ModelObject.Owner)?.MainOwner as IAreaObject;
            var heatingRoomExtension = room?.GetContour<RoomContour>()?.GetExtension<HeatingRoomExtension>();
            if (heatingRoomExtension is not null && heatingRoomExtension.AirTemperature.HasValue)
            {
                modelObject.AirTemperature = heatingRoomExtension.AirTemperature.Value;
            }
        }
    }

    public void NumerateDevices(IEnumerable<IHeatingCirculatingRing> rings)
    {
        // Distinct makes a device that lies on several rings count once, so it cannot be numbered
        // twice.
        var devices = rings.SelectMany(ring => ring.Objects.OfType<IHeatingCalcDeviceModelObject>()).Distinct().ToList();
        // The taken set also holds 0 and every number already assigned. For example, with existing
        // numbers 1 and 3, two unnumbered devices get 2 and 4.
        var takenNumbers = new HashSet<int>(devices.Select(device => device.Number));
        var number = 0;
        foreach (var device in devices)
        {
            // Devices that already carry a non-zero number keep it; only unnumbered ones get the
            // next counter value that no other device holds.
            if (device.Number != 0)
            {
                continue;
            }

            // The pre-increment makes 1 the first candidate, and numbers held by other devices are
            // stepped over.
            while (takenNumbers.Contains(++number))
            {
            }

            device.Number = number;
        }
    }

    public void CalcObjectsInTemperature(IEnumerable<IHeatingCirculatingRing> rings, double feedTemperature)
    {
        var objectTemperatureInfoCache = CalcObjectsTemperatureInfoCache(rings, feedTemperature);

        foreach (var (modelObject, temperatureInfoCollection) in objectTemperatureInfoCache)
        {
            var fullCoolantFlow = temperatureInfoCollection.Sum(temperatureInfo => temperatureInfo.CoolantFlow);
            // Each object's inlet temperature is the flow-weighted mean of its samples, for
            // example (90, 2) and (80, 1) give 90·2/3 + 80·1/3 ≈ 86.67. When the total flow is
            // near zero, the plain average is used so nothing is divided by zero.
            var modelObjectInTemperature = fullCoolantFlow.EqualsWithEpsilon(0, 1E-5) ? temperatureInfoCollection.Average(temperatureInfo => temperatureInfo.Temperature) : temperatureInfoCollection.Sum(temperatureInfo => temperatureInfo.Temperature * temperatureInfo.CoolantFlow / fullCoolantFlow);

            modelObject.InTemperature = modelObjectInTemperature;
        }

    }

    private Dictionary<IHeatingCalcModelObject, List<TemperatureInfo>> CalcObjectsTemperatureInfoCache(IEnumerable<IHeatingCirculatingRing> rings, double feedTemperature)
    {
        var objectTemperatureInfo = new Dictionary<IHeatingCalcModelObject, List<TemperatureInfo>>();

        foreach (var ring in rings)
        {
            double pressureLoss = 0, coolantFlow = 0;
            foreach (var modelObject in ring.Objects)
            {
                // The running total is fed by CalcTemperatureLoss despite its name. The
                // temperature is the feed temperature minus the losses of all objects earlier in
                // this ring.
                var temperature = feedTemperature - pressureLoss;
                if (!objectTemperatureInfo.TryGetValue(modelObject, out var temperatureInfoCollection))
                {
                    temperatureInfoCollection = new List<TemperatureInfo>();
                    objectTemperatureInfo.Add(modelObject, temperatureInfoCollection);
                }
                // The recorded flow is the one carried in from the previous trace, taken before
                // this object updates it, so the first object of a ring records 0.
                temperatureInfoCollection.Add(new TemperatureInfo { Temperature = temperature, CoolantFlow = coolantFlow });
                if (modelObject is IHeatingCalcTraceModelObject traceMo)
                {
                    // Only traces change the running flow. Devices and other objects pass on the
                    // flow of the last trace before them.
                    coolantFlow = traceMo.CoolantFlow;
                }
                var objectPressureLoss = modelObject.CalcTemperatureLoss(coolantFlow, temperature);
                pressureLoss += objectPressureLoss;
            }
        }

        return objectTemperatureInfo;
    }
}

/// <summary>
/// One sample of an object's inlet temperature and the flow it was reached with, for a single ring
/// pass.
/// </summary>
internal class TemperatureInfo
{
    public double Temperature;
    public double CoolantFlow;
}
