/*
 * Reports addressable loops and buses whose fire devices are not properly separated by
 * short-circuit protection. CheckSlotSocket skips radial sockets, sockets that are neither
 * address-sensor nor address-amplifier, and sockets with no slave devices or no fire slot, without
 * counting them. A bus-topology socket only gets a test that all of its protected devices share
 * one fire zone. On other sockets the devices are walked in list order. Three local variables hold
 * the previous sensor's type, its zone and whether a short-circuit device came just before. Each
 * violation adds one entry to ErrorList and increments CountErrorObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.OPS.CheckModule.FireCheck;

/// <summary>
/// Класс включает проверку адресных шлейфов и шин связи на соответствие зонам и защите КЗ.
/// </summary>
internal sealed class OpsAddressSlotSocketFireZoneCheck : OpsSlotSocketFireZoneBaseCheck
{
    public OpsAddressSlotSocketFireZoneCheck(
        IAcadNet net,
        OpsNetFireZones netFireZones)
        : base(net, netFireZones)
    {
        this.Text = OpsCoreLocalizationDictionary.FireCheckAdressBusOrInformationLineCheck.GetLocalizedString();
        this.NameOfCheck = OpsCoreLocalizationDictionary.FireCheckAdressBusOrInformationLineCheck.GetLocalizedString();
    }

    protected override void CheckSlotSocket(IOpsSlotSocket slotSocket)
    {
        Guard.ThrowIf.Argument.IsNull(slotSocket, nameof(slotSocket));

        // Radial sockets fall outside this check; returning here counts neither a success nor an
        // error.
        if (slotSocket.ConnectionType == OpsSlotSocketConnectionType.Radial)
        {
            return;
        }

        // Only sockets typed as address sensor or address amplifier go on to the checks below.
        var isAddressControllerSlotSocket = slotSocket.AddressType == OpsAddressTypeEnum.AddressSensor;
        var isAddressAmplifierSlotSocket = slotSocket.AddressType == OpsAddressTypeEnum.AddressAmplifier;
        var isAddressSlotSocket = isAddressControllerSlotSocket || isAddressAmplifierSlotSocket;
        if (!isAddressSlotSocket)
        {
            return;
        }

        // The sequential walk further down relies on the order of this list, because adjacency
        // decides whether a device is protected.
        var slaveDevices = slotSocket.GetSlaveDevicesByNumberDeep(true);

        if (slaveDevices.Count == 0)
        {
            return;
        }

        if (!slaveDevices.IsFireSlot())
        {
            return;
        }

        // This state is carried between loop iterations. A short-circuit device clears the type
        // and zone, so the first sensor after it is never compared with anything before the
        // device.
        Type? previousPointSensorType = null;
        FloorFireZone? previousDeviceFireZone = null;
        var isPreviousDeviceHasShortCircuitDevice = false;

        // On a bus only zone membership matters. Distinct uses FloorFireZone equality, so zones
        // Z1, Z1, Z2 give two entries and one error naming both. The method returns without
        // incrementing CountSuccObject, even when there is a single zone.
        if (slotSocket.BusSlotType == OpsTrainTopologyTypeEnum.Bus)
        {
            var slotZones = slaveDevices
                .OfType<IOpsDeviceWithKzProtection>()
                .Select(device => this.NetFireZones.GetDeviceFloorFireZone(device))
                .Distinct()
                .ToList();

            if (slotZones.Count > 1)
            {
                this.ShowSeveralZonesError(slotSocket, slotZones);
            }

            return;
        }

        foreach (var device in slaveDevices)
        {
            // A standalone short-circuit device breaks the chain: it clears the comparison state
            // and marks that the next sensor is protected.
            if (device is IOpsShortCircuitProtectionDevice)
            {
                previousPointSensorType = null;
                previousDeviceFireZone = null;
                isPreviousDeviceHasShortCircuitDevice = true;
                continue;
            }

            if (device is not IOpsDeviceWithKzProtection pointSensor)
            {
                continue;
            }

            if (!IsZoneFireDevice(pointSensor))
            {
                continue;
            }

            var pointSensorFireZone = this.NetFireZones.GetDeviceFloorFireZone(pointSensor);

            //Логический проверка устройств с КЗ для шлейфа
            if (!pointSensor.KzChainAllowed)
            {
                if (pointSensor.HasKzDevice)
                {
                    previousPointSensorType = null;
                    previousDeviceFireZone = null;
                    isPreviousDeviceHasShortCircuitDevice = true;
                    continue;
                }

                if (isPreviousDeviceHasShortCircuitDevice)
                {
                    isPreviousDeviceHasShortCircuitDevice = false;
                }
                else
                {
                    this.ShowDeviceWithoutKzProtectionError(
                        slotSocket,
                        pointSensor,
                        pointSensorFireZone);
                }

                // The type and zone are recorded but the flag stays false, so a following
                // chain-allowed sensor is compared against this one.
                previousPointSensorType = pointSensor.Db?.GetType();
                previousDeviceFireZone = pointSensorFireZone;
                continue;
            }
            else if (pointSensor.HasKzDevice)
            {
                // A chain-allowed sensor with a built-in short-circuit device acts like a
                // standalone one and resets the state.
                previousPointSensorType = null;
                previousDeviceFireZone = null;
                isPreviousDeviceHasShortCircuitDevice = true;
                continue;
            }

            // Sensor in Z1 followed by one in Z2 with nothing between reports a zone crossing. In
            // the same zone, a different Db type reports missing protection. A null previous zone,
            // after a reset or at the start, skips both tests.
            if (previousDeviceFireZone != null)
            {
                if (previousDeviceFireZone != pointSensorFireZone)
                {
                    this.ShowSensorPassToNextZoneWithoutScDeviseError(
                        slotSocket,
                        pointSensor,
                        previousDeviceFireZone,
                        pointSensorFireZone);
                }
                else if (previousPointSensorType != null)
                {
                    if (previousPointSensorType != pointSensor.Db?.GetType())
                    {
                        this.ShowDeviceWithoutKzProtectionError(
                            slotSocket,
                            pointSensor,
                            pointSensorFireZone);
                    }
                }
            }

            // The flag is cleared because this sensor was not itself protected; only a
            // short-circuit device sets it back.
            previousPointSensorType = pointSensor.Db?.GetType();
            previousDeviceFireZone = pointSensorFireZone;
            isPreviousDeviceHasShortCircuitDevice = false;
        }

        // Counted once per walked socket, even if errors were added for its devices.
        this.CountSuccObject++;
    }

    private void ShowSeveralZonesError(IOpsSlotSocket slotSocket, IReadOnlyList<FloorFireZone> zones)
    {
        // Zone names are joined with ", " into the single message argument.
        var strZones = StringUtils.CombineStringsWithSeparator(zones.Select(z => z.ZoneName), ", ");

        var caeCheckErrorObj = new CaeCheckErrorObj(
            string.Format(
                OpsCoreLocalizationDictionary.НекольцевойШлейф__0__ИмеетПодключениеИзНесколькихЗонЗКСПС__1.GetLocalizedString(),
                slotSocket.Name,
                strZones));

        caeCheckErrorObj.AddErrorObj(slotSocket);
        this.ErrorList.Add(caeCheckErrorObj);
        this.CountErrorObject++;
    }

    private void ShowSensorPassToNextZoneWithoutScDeviseError(
        IOpsSlotSocket slotSocket,
        IOpsDevice firePointSensor,
        FloorFireZone fromFireZone,
        FloorFireZone toFireZone)
    {
        // The socket's parent must be an IOpsDevice, otherwise Guard throws while building the
        // message.
        var device = slotSocket.ParentObject as IOpsDevice;
        Guard.ThrowIf.Variable.IsNull(device, nameof(device));

        var caeCheckErrorObj = new CaeCheckErrorObj(
            string.Format(
                OpsCoreLocalizationDictionary
                    .НеадресныйШлейф__0__Устройства__1__СодержитИзвещатель__2__ИзЗоны_3_ВЗону_4_БезЗащитыКЗ
                    .GetLocalizedString(),
                slotSocket.Name,
                device.Label,
                firePointSensor.Label,
                fromFireZone.ZoneName,
                toFireZone.ZoneName));

        // The error is attached to the sensor, not the socket, so the offending device is the one
        // highlighted.
        caeCheckErrorObj.AddErrorObj(firePointSensor);
        this.ErrorList.Add(caeCheckErrorObj);
        this.CountErrorObject++;
    }

    private void ShowDeviceWithoutKzProtectionError(
        IOpsSlotSocket slotSocket,
        IOpsDevice firePointSensor,
        FloorFireZone fireZone)
    {
        // Same parent requirement as above; a socket without a device parent makes Guard throw.
        var device = slotSocket.ParentObject as IOpsDevice;
        Guard.ThrowIf.Variable.IsNull(device, nameof(device));

        var caeCheckErrorObj = new CaeCheckErrorObj(
            string.Format(
                OpsCoreLocalizationDictionary
                    .НеадресныйШлейф__0__Устройства__1__СодержитУстройство__2__ИзЗоны_3_БезЗащитыКЗ.GetLocalizedString(),
                slotSocket.Name,
                device.Label,
                firePointSensor.Label,
                fireZone.ZoneName));

        caeCheckErrorObj.AddErrorObj(firePointSensor);
        this.ErrorList.Add(caeCheckErrorObj);
        this.CountErrorObject++;
    }
}
