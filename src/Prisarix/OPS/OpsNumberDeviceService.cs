/*
 * Assigns marking numbers to the devices of a net. NumberDevice walks the nodes once. It sets
 * multi-letter codes, resets each IOpsDevice mark to "X" and collects master slot sockets. Master
 * SCA controllers are collected separately. It then numbers the collected sockets in descending
 * order and numbers the SCA controllers' sockets after them. A socket whose link is Rsh with AA
 * addressing and no through addressing is numbered by range in MarkAaSlavesSeparate; every other
 * socket goes to MarkSlaves. _markedDevices is shared by all sockets of one NumberDevice call, so
 * MarkSlaves does not renumber a device already given a number. The set is cleared when the call
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Model.Enums;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.IFaces;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Module;
using Prisarix.Platform;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.OPS;

[Component]
public sealed class OpsNumberDeviceService : IOpsNumberDeviceService {
    public OpsNumberDeviceService(IOpsMultiLetterProvider opsMultiLetterProvider) {
        _opsMultiLetterProvider = opsMultiLetterProvider;
    }

    /// <summary>
    /// Pads with zeros to the chosen width. With D3, 7 gives "007". Longer values are not cut, so
    /// 1234 with D2 stays "1234". Any other format writes the plain number.
    /// </summary>
    private string GetFormattedTrainNumber(NumberPrefixFormats numberFormat, int value) {
        switch (numberFormat) {
            case NumberPrefixFormats.D2:
                return value.ToString("D2");
            case NumberPrefixFormats.D3:
                return value.ToString("D3");
            case NumberPrefixFormats.D4:
                return value.ToString("D4");
            case NumberPrefixFormats.D5:
                return value.ToString("D5");
            default:
                return value.ToString();
        }
    }

    public void NumberDevice(IAcadNet net) {
        Guard.ThrowIf.Argument.IsNull(net, "net");
        try {
            var ascFireDevicesSockets = new List<IOpsSlotSocket>();
            var ascScaDevices = new List<IOpsController>();

            foreach (INode device in net.Nodes) {
                IMultiLetterCodeProvider multiLetterCodeProvider = device as IMultiLetterCodeProvider;
                if (multiLetterCodeProvider != null) {
                    //здесь проставляется буквенная характеристика в зависимости от настроек пользователя
                    string multiLetterCode = _opsMultiLetterProvider.GetMultiLetterCode(multiLetterCodeProvider);
                    // A code is written only when the provider returns a non-empty code and the
                    // device does not carry its own code.
                    if (!String.IsNullOrEmpty(multiLetterCode) && !multiLetterCodeProvider.IsOwnMultiLetterCode) {
                        multiLetterCodeProvider.MultiLetterCode = multiLetterCode;
                    }
                }
                var opsDevice = device as IOpsDevice;
                if (opsDevice != null) {
                    // Every device is first reset to "X". A device that no socket reaches, or that
                    // runs past a range, keeps "X".
                    opsDevice.TrainNumberForMarkingStr = "X";

                    IControlDevice cd = opsDevice as IControlDevice;
                    // A control device that does not start a new train contributes no sockets, and
                    // the bus device check below is skipped for it too.
                    if (cd != null && !cd.IsStartNewTrain) {
                        continue;
                    }
                    //ищем СЦА или ПСЦА, и нумеруем его спец-образом
                    var scaController = opsDevice as IOpsController;
                    if (scaController != null) {
                        // Master SCA controllers are kept back and numbered after all other
                        // sockets. Any other controller adds its own slot sockets.
                        if (opsDevice.IsMasterDevice && scaController.Db.DbControllerType == OpsControllerTypeEnum.SCA) {
                            ascScaDevices.Add(scaController);
                            continue;
                        }
                        ascFireDevicesSockets.AddRange(opsDevice.SlotSockets);
                        continue;
                    }
                }
                // Also reached by nodes that are not IOpsDevice, and by IOpsDevice nodes that are
                // not controllers.
                var busDevice = device as SCS.IBusDevice;
                if (busDevice != null && busDevice.IsMasterDevice) {
                    ascFireDevicesSockets.AddRange(busDevice.GetMasterSlotSockets());
                }
            }
            //сортируем в порядке убывания для нумерации
            ascFireDevicesSockets.InsertionSort(new SlotSocketComparerDescending());
            ascFireDevicesSockets.ForEach(MarkUsualSlave);
            ascScaDevices.ForEach(NumberScaController);

            // Objects are saved once, after all sockets are numbered. The marking methods call
            // Modify on each device they visit.
            net.ModelObjects.SaveMeModifiedObjects();
        } finally {
            // Clearing in finally keeps marks from one net out of the next call, even when
            // numbering throws.
            _markedDevices.Clear();
        }
    }

    private void NumberScaController(IOpsController controller) {
        foreach (IOpsSlotSocket socket in controller.SlotSockets) {
            MarkUsualSlave(socket);
        }
    }

    private void MarkUsualSlave(IOpsSlotSocket masterSlot) {
        // Only this combination of link type, address type and through addressing uses separate
        // ranges; every other socket gets one running sequence.
        if (masterSlot.LinkType == OpsLinkTypeEnum.Rsh && masterSlot.AddressType == OpsAddressTypeEnum.AA && masterSlot.ThroughAddressing == false) {
            MarkAaSlavesSeparate(masterSlot);
            return;
        }
        MarkSlaves(masterSlot);
    }

    private void MarkSlaves(IOpsSlotSocket masterSlot) {
        // Uses three independent counters: one for bus boxes, one for protectors with no used
        // addresses, and one for addressed devices. Addressed devices stop at the link's last
        // address.
        IEnumerable<IOpsDevice> orderedDevices = masterSlot.GetOrderedDeviceList();

        int lastaddress = GetLastAdderess(masterSlot);
        int trainNumberCounter = 1;
        int busIndexCounter = 1;
        int indexCounter = 1;

        var markedDevices = new List<IAcadObject>();

        var numberFormat = masterSlot.NumberPrefixFormat;

        foreach (IOpsDevice orderedDevice in orderedDevices) {
            orderedDevice.Modify();
            IOpsBusBox box = orderedDevice as IOpsBusBox;
            if (box != null) {
                // The local list gives each box a single index, even when the box appears more
                // than once in the ordered list.
                if (!markedDevices.Contains(box)) {
                    box.TrainNumberForMarkingStr = busIndexCounter.ToString();
                    busIndexCounter++;
                    markedDevices.Add(box);
                }
            } else {
                IOpsShortCircuitProtectionDevice protector = orderedDevice as IOpsShortCircuitProtectionDevice;
                // A protector with no used addresses gets its own index and takes no address from
                // the train sequence.
                if (protector != null && protector.Db.UsedAddressCount == 0) {
                    protector.TrainNumberForMarkingStr = indexCounter.ToString();
                    indexCounter++;
                } else {
                    // Moves the counter past numbers the socket forbids before the counter is
                    // used.
                    trainNumberCounter = masterSlot.GetClosestNotForbiddenTrainNumber(trainNumberCounter);

                    //если номер занят, или превышен - он не обрабатывается
                    if (trainNumberCounter > lastaddress || _markedDevices.Contains(orderedDevice)) {
                        // The counter is not advanced here, so an already marked device takes no
                        // number.
                        continue;
                    }
                    // A multi-address device takes a whole range, and the ref argument moves the
                    // counter past that range.
                    if (orderedDevice.Db is IMultipleAddressDevice) {
                        MarkMultipleAddressDevice(orderedDevice, masterSlot, ref trainNumberCounter);
                    } else if (!ReferenceEquals(orderedDevice, ((IAcadObject)masterSlot).ParentObject)) {

                        // With format D3 and counter 5, the mark is "005".
                        orderedDevice.TrainNumberForMarkingStr = GetFormattedTrainNumber(numberFormat, trainNumberCounter);

                        trainNumberCounter++;
                        _markedDevices.Add(orderedDevice);
                    }
                }
            }
        }
    }

    /// <summary>
    /// В модуле АА каждый тип устройства (аннунциатор, дымолет, модуль, другие устройства)
    /// имеет свой диапазон примари/альтернейт, причем в этих пределах не должно быть запрещенных цифр
    /// </summary>
    private void MarkAaSlavesSeparate(IOpsSlotSocket masterSlot) {
        //примари
        int trainNumberCounter = masterSlot.RangeAnnStart;
        //альтернейт
        int addressDeviceCounter = masterSlot.RangeAddressDevStart;

        //макс в примари
        int maxTrainNumber = masterSlot.RangeAnnEnd;
        //макс в альтернейте
        int maxAddressDevice = masterSlot.RangeAddressDevEnd;

        //нумерация модулей
        int busIndexCounter = 1;

        var numberFormat = masterSlot.NumberPrefixFormat;
        // Annunciators take numbers from the primary range; every other non-box device takes
        // numbers from the alternate range. Each range has its own counter.
        IEnumerable<IOpsDevice> orderedDevices = masterSlot.GetOrderedDeviceList();
        var markedDevices = new List<IOpsDevice>();
        foreach (IOpsDevice orderedDevice in orderedDevices) {
            orderedDevice.Modify();
            IOpsBusBox box = orderedDevice as IOpsBusBox;
            if (box != null) {
                if (!markedDevices.Contains(box)) {
                    box.TrainNumberForMarkingStr = busIndexCounter.ToString();
                    busIndexCounter++;
                    markedDevices.Add(box);
                }
                // Boxes take no number from either range.
                continue;

            }
            //если аннунциатор - заполняем примари
            if (IsAnnunciator(orderedDevice)) {
                trainNumberCounter = masterSlot.GetClosestNotForbiddenTrainNumber(trainNumberCounter);

                // With a primary range of 1 to 3, a fourth annunciator gets no number and keeps
                // its "X".
                if (trainNumberCounter <= maxTrainNumber) {
                    orderedDevice.TrainNumberForMarkingStr = GetFormattedTrainNumber(numberFormat, trainNumberCounter);
                    trainNumberCounter++;
                }
            }
            //в противном случае - заполняем альтернейт
            else {
                addressDeviceCounter = masterSlot.GetClosestNotForbiddenTrainNumber(addressDeviceCounter);
                // The alternate range end is inclusive, like the primary range: with an end of
                // 10, the last number given is 10.
                if (addressDeviceCounter <= maxAddressDevice) {
                    // A multi-address device takes its whole range from the alternate counter.
                    if (orderedDevice.Db is IMultipleAddressDevice) {
                        MarkMultipleAddressDevice(orderedDevice, masterSlot, ref addressDeviceCounter);
                    } else {
                        orderedDevice.TrainNumberForMarkingStr = GetFormattedTrainNumber(numberFormat, addressDeviceCounter);
                        addressDeviceCounter++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only fire point sensors count as annunciators, and only when their type is neither
    /// AvalancheSensor nor ManualButton.
    /// </summary>
    private static bool IsAnnunciator(IAcadObject device) {
        var firePointSensor = device as IOpsFirePointSensor;
        if (firePointSensor == null)
            return false;
        return firePointSensor.Db.FirePointSensorType != OpsFirePointSensorTypeEnum.AvalancheSensor &&
               firePointSensor.Db.FirePointSensorType != OpsFirePointSensorTypeEnum.ManualButton;
    }

    /// <summary>
    /// The limit comes from the link rules table and is looked up by link type, address type,
    /// through addressing and address count.
    /// </summary>
    private static int GetLastAdderess(IOpsSlotSocket masterSlot) {
        return Db.DbTables.DbOpsLinks.OpsLinkRules.LastAddress(masterSlot.LinkType, masterSlot.AddressType, masterSlot.ThroughAddressing, masterSlot.AddressCount);
    }

    /// <summary>
    /// Идём по диапазону добавочного адреса, пропуская запрещенный, 
    /// и суммируем с начальным значением
    /// конечное значение - адрес для следующего устройства
    /// </summary>
    /// <param name="startNumber">начало диапазона</param>
    private void MarkMultipleAddressDevice(IOpsDevice device, IOpsSlotSocket masterSlot, ref int startNumber) {
        var multipleAddressDevice = device.Db as IMultipleAddressDevice;
        if (multipleAddressDevice == null)
            return;

        var numberFormat = masterSlot.NumberPrefixFormat;
        var multipleMarkObject = device as IMultipleMarkObject;
        if (multipleMarkObject != null) {
            IMultipleMarkObject obj = multipleMarkObject;
            // Each sub-object gets its own range, taken one after another. The device's own mark
            // is set to the first sub-object's range.
            for (int i = 0; i < obj.ObjectsCount; i++) {
                // Asks for UsedAddressCount numbers, starting at startNumber and skipping numbers
                // the socket forbids.
                var ranges = masterSlot.GetClosestNotForbiddenRange(startNumber, multipleAddressDevice.UsedAddressCount);
                // Formats each number with the socket's prefix format and joins the numbers into a
                // range string.
                var strTrainNumber = RangeStringToIntCollectionConverter.IntCollectionToRangeString(ranges, number => GetFormattedTrainNumber(numberFormat, number));
                // If the range returned is 5, 6, 7, the next device starts at 8. If the range is
                // 5, 7, 8, it starts at 9.
                startNumber = ranges.Max() + 1;
                if (i == 0) {
                    device.TrainNumberForMarkingStr = strTrainNumber;
                }
                obj.AddMarkData("MarkTrainNumber", i, strTrainNumber);
            }
        } else {
            var ranges = masterSlot.GetClosestNotForbiddenRange(startNumber, multipleAddressDevice.UsedAddressCount);
            device.TrainNumberForMarkingStr = RangeStringToIntCollectionConverter.IntCollectionToRangeString(ranges, number => GetFormattedTrainNumber(numberFormat, number));
            startNumber = ranges.Max() + 1;
        }
        // Added to the shared set, so MarkSlaves skips this device if another socket reaches it.
        _markedDevices.Add(device);
    }

    private readonly IOpsMultiLetterProvider _opsMultiLetterProvider;
    /// <summary>
    /// Devices numbered during one NumberDevice call. NumberDevice clears the set when it ends.
    /// </summary>
    private readonly HashSet<IOpsDevice> _markedDevices = new HashSet<IOpsDevice>();
}
