using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;

namespace Prisarix.OPS.Impl.OpsLinkSystem;

/// <summary>
/// Класс, представляющий резольвер слейвов объекта слотсокета
/// </summary>
public static class OpsSlotSocketSlavesResolver
{
    /// <summary>
    /// Получение реальных слейвов объекта слотсокета
    /// </summary>
    /// <param name="slotSocket">Слотсокет</param>
    /// <returns>Список объектов для связи с объектом слот-сокет</returns>
    public static List<IAcadObject> GetRealSlotSocketSlaves([NotNull] [ValidatedNotNull] IOpsSlotSocket slotSocket)
    {
        // Throws on a null socket before the slave list is touched.
        Guard.ThrowIf.Argument.IsNull(slotSocket, nameof(slotSocket));
        var acadObjects = new List<IAcadObject>();
        foreach (var slaveRef in slotSocket.SlaveList)
        {
            // Links whose target is not a slot socket, or whose socket has no parent, are skipped;
            // the parent device, not the socket, is what gets collected.
            var socket = slaveRef.RefObject as IOpsSlotSocket;
            var slaveParent = socket?.ParentObject;
            if (slaveParent == null) continue;
            AddObjectInSlaveList(slaveParent, acadObjects);
        }
        return acadObjects;
    }

    /// <summary>
    /// Получение реальных слейвов объекта
    /// </summary>
    /// <param name="slave">Объект</param>
    /// <returns>Объект слейва</returns>
    public static List<IAcadObject> GetRealSlaveListBySlave(IAcadObject slave)
    {
        // Same filtering as for a socket's slaves: a bus end device or bus box gives an empty
        // list.
        var acadObjects = new List<IAcadObject>();
        AddObjectInSlaveList(slave, acadObjects);
        return acadObjects;
    }

    /// <summary>
    /// Добавление объекта в список
    /// </summary>
    /// <param name="slave">Объект слейва</param>
    /// <param name="slaveList">Список слейвов</param>
    private static void AddObjectInSlaveList(IAcadObject slave, List<IAcadObject> slaveList)
    {
        // Bus end devices and bus boxes are never reported as real slaves, so they drop out of the
        // result.
        if (slave is IOpsBusEndDevice || slave is IOpsBusBox) return;
        // A short-circuit protection device is listed itself and then expanded into the devices
        // behind its own sockets, so the result spans through it; this recursion has no cycle
        // guard.
        if (slave is IOpsShortCircuitProtectionDevice protectionDevice)
        {
            slaveList.Add(protectionDevice);
            slaveList.AddRange(GetShortCircuitProtectionDeviceSlaves(protectionDevice));
        }
        else
        {
            slaveList.Add(slave);
        }
    }

    /// <summary>
    /// Получения слейвов для устройств с объектом защиты
    /// </summary>
    /// <param name="shortCircuitProtectionDevice">устройство типа IOpsShortCircuitProtectionDevice</param>
    /// <returns>Объект слейва</returns>
    private static IEnumerable<IAcadObject> GetShortCircuitProtectionDeviceSlaves(IOpsShortCircuitProtectionDevice shortCircuitProtectionDevice)
    {
        // Collects the real slaves of every socket of the protection device, in socket order;
        // duplicates are not removed.
        var slavesList = new List<IAcadObject>();
        foreach (var socket in shortCircuitProtectionDevice.SlotSockets)
        {
            slavesList.AddRange(GetRealSlotSocketSlaves(socket));
        }
        return slavesList;
    }
}
