/*
 * Indexes the cable unions of the devices that own the main socket and its slave sockets, so that
 * the unions running from one device to another can be looked up. The constructor collects unions
 * recursively under each socket's parent device. It keeps only those with both ends set and files
 * them by ThisDevice, then by OtherDevice. Lookups are directional: a union is found only from its
 * ThisDevice side.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces.CableUnion;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.BusBuilder;

/// <summary>
/// Объединения кабелей в магистрали ОПЗ
/// </summary>
public sealed class OpsBusNetCableUnions
{
    /// <summary>
    /// Holds every collected union, including ones with a missing end that are never indexed.
    /// </summary>
    private readonly List<IOpsCableUnion> _cableUnions = new List<IOpsCableUnion>();

    /// <summary>
    /// Объединения кабелей, сгруппированные по устройствам
    /// </summary>
    private readonly Dictionary<IOpsDevice, DeviceCableUnions> _objectCableUnionDictionary
        = new Dictionary<IOpsDevice, DeviceCableUnions>();

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="slotSocket"></param>
    /// <param name="slaveSocketList"></param>
    public OpsBusNetCableUnions(IOpsSlotSocket slotSocket, IReadOnlyList<IOpsSlotSocket> slaveSocketList)
    {
        BuildCableUnion(slotSocket, slaveSocketList);
    }

    /// <summary>
    /// Возвращает коллекцию кабелей, которые соединяют указанные узлы мангистрали ОПЗ
    /// </summary>
    /// <param name="first">Первый узел</param>
    /// <param name="second">Второй узел</param>
    /// <returns>Коллекция кабелей</returns>
    public IReadOnlyList<IOpsCableUnion> GetCableUnion(IOpsDevice first, IOpsDevice second)
    {
        // Returns null, not an empty list, when first has no unions or none of them lead to
        // second.
        if (!_objectCableUnionDictionary.ContainsKey(first))
            return null;
        return _objectCableUnionDictionary[first].GetCableUnionsToDevice(second);
    }

    private void BuildCableUnion(IOpsSlotSocket slotSocket, IReadOnlyList<IOpsSlotSocket> slaveSocketList)
    {
        _cableUnions.Clear();
        _objectCableUnionDictionary.Clear();

        _cableUnions.AddRange(GetCableUnions(slotSocket));
        // A device shared by several sockets is collected once per socket, so its unions can be
        // added more than once and then show up repeatedly in a lookup list.
        slaveSocketList.ForEach(s => _cableUnions.AddRange(GetCableUnions(s)));

        foreach (IOpsCableUnion union in _cableUnions)
        {
            IOpsDevice device = union.ThisDevice;
            IOpsDevice toDevice = union.OtherDevice;
            // A union missing either end stays out of the index.
            if (device != null && toDevice != null)
                AddToDictionary(device, toDevice, union);
        }
    }

    private void AddToDictionary(
        IOpsDevice device,
        IOpsDevice toDevice,
        IOpsCableUnion cableUnion)
    {
        DeviceCableUnions deviceCableUnions;
        if (!_objectCableUnionDictionary.TryGetValue(device, out deviceCableUnions))
        {
            deviceCableUnions = new DeviceCableUnions();
            _objectCableUnionDictionary.Add(device, deviceCableUnions);
        }

        deviceCableUnions.AddCableToDevice(toDevice, cableUnion);
    }

    private IEnumerable<IOpsCableUnion> GetCableUnions(IAcadObject slotSocket)
    {
        // A socket without a parent device contributes nothing.
        IOpsDevice device = slotSocket.GetParent<IOpsDevice>() as IOpsDevice;
        if (device is null)
            return new List<IOpsCableUnion>();

        return device.GetChildrenRecursively<IOpsCableUnion>();
    }

    /// <summary>
    /// Maps each target device to the unions that lead to it from one source device; each list
    /// keeps the order in which unions were added.
    /// </summary>
    private sealed class DeviceCableUnions
    {
        private readonly IDictionary<IOpsDevice, List<IOpsCableUnion>> _cableUnionsToDevices
            = new Dictionary<IOpsDevice, List<IOpsCableUnion>>();

        public void AddCableToDevice(IOpsDevice toDevice, IOpsCableUnion cableUnion)
        {
            List<IOpsCableUnion> cableUnions;
            if (!_cableUnionsToDevices.TryGetValue(toDevice, out cableUnions))
            {
                cableUnions = new List<IOpsCableUnion>();
                _cableUnionsToDevices.Add(toDevice, cableUnions);
            }

            cableUnions.Add(cableUnion);
        }

        public IReadOnlyList<IOpsCableUnion> GetCableUnionsToDevice(IOpsDevice second)
        {
            if (!_cableUnionsToDevices.ContainsKey(second))
                return null;
            // Returns the stored list itself, exposed through a read-only type.
            return _cableUnionsToDevices[second];
        }
    }
}
