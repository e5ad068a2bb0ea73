/*
 * Lays out interface links on the schema. For each row whose A3 rect holds a control device, every
 * master slot socket with a defined link type and at least one slave is routed to the rows of its
 * slave control devices. Routing walks the row list from the master row to the slave row and turns
 * each A2 on the way into an A2Rect. It then picks a link index that no rect on those paths uses
 * yet and records start, end and direction on each rect. After routing, the largest A2 link count
 * sets config.W2.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Extensions;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.SCS;
using Prisarix.Studio;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

internal sealed class SchemaInterfaceRouter
{
    private sealed class WayToDevice
    {
        /// <summary>
        /// Rows from the master row to the slave row, both ends included, in walking order.
        /// </summary>
        public List<OpsSchemaRow> Way { get; } = new();
    }

    public void MakeInterfaceConnection(List<OpsSchemaRow> result, SchemaConfigWrp config)
    {
        for (int index = 0; index < result.Count; index++)
        {
            OpsSchemaRow row = result[index];
            if (row.A3 is A3Rect { ControlDevice: not null } a3)
                MakeControlDeviceConnection(a3.ControlDevice, index, result);
        }

        // Runs after all routing, so the link counts it reads include the links added above.
        CalcWn(result, config);
    }

    public void RecalcA2(List<OpsSchemaRow> result)
    {
        foreach (OpsSchemaRow row in result) (row.A2 as A2Rect)?.InitRect();
    }

    /// <summary>
    /// Sets W2 to Ws times one more than the largest link count among A2Rects: with at most 3 links
    /// and Ws 10, W2 becomes 40. When no row has an A2Rect, W2 is left unchanged.
    /// </summary>
    private void CalcWn(List<OpsSchemaRow> result, SchemaConfigWrp config)
    {
        int maxLinks = int.MinValue;
        foreach (OpsSchemaRow row in result)
        {
            if ((row.A2 as A2Rect)?.LinkObjectsCount is { } a2 && a2 > maxLinks) maxLinks = a2;
        }

        if (maxLinks != int.MinValue)
            config.W2 = (maxLinks + 1) * config.Ws;
    }

    private void MakeControlDeviceConnection(IBusDevice cd, int rowIndex, List<OpsSchemaRow> result)
    {
        IEnumerable<IOpsSlotSocket> slaves = GetMasterInterfaceLink(cd);
        foreach (IOpsSlotSocket slotSocket in slaves)
            ProcessSocket(slotSocket, rowIndex, result);
    }

    /// <summary>
    /// Builds one path for each slave port whose enclosing control device sits on another row,
    /// gives all these paths one shared free index, and links them. For a VAGON socket it then
    /// routes a second path, with a fresh index, from the reached slave row back to the socket's
    /// own control device.
    /// </summary>
    private void ProcessSocket(IOpsSlotSocket slotSocket, int rowIndex, List<OpsSchemaRow> result)
    {
        List<WayToDevice> ways = [];
        IOpsSlotSocket slave = null;
        int slaveRowIndex = 0;
        foreach (IPortSlave locSlotSocket in slotSocket.Slaves)
        {
            if (locSlotSocket == null)
                continue;

            IControlDevice opsDev = GetParentControlDevice(locSlotSocket.ParentObject);
            if (opsDev == null)
                continue;

            WayToDevice locWayToCd = GetWay(rowIndex, result, opsDev);
            if (locWayToCd == null || locWayToCd.Way.IsEmpty()) continue;

            OpsSchemaRow lastRowInLocWay = locWayToCd.Way.Last();
            ways.Add(locWayToCd);
            // Each successful port overwrites these, so only the last port that yields a path is
            // kept; its row becomes the start of the VAGON return path.
            slave = locSlotSocket as IOpsSlotSocket;
            slaveRowIndex = lastRowInLocWay.RowIndex;
        }

        int locIndex = FindFreeIndex(ways);
        InitRects(locIndex, ways, slotSocket, rowIndex);
        // slave stays null when no port yields a path or when the last one is not an
        // IOpsSlotSocket, and then no return path is made.
        if (slotSocket.BusSlotType != OpsTrainTopologyTypeEnum.VAGON || slave == null) return;

        ways = [];
        IControlDevice parentDevice = GetParentControlDevice(slotSocket.ParentObject);
        if (parentDevice != null)
        {
            WayToDevice locWayToCd = GetWay(slaveRowIndex, result, parentDevice);
            if (locWayToCd != null)
                ways.Add(locWayToCd);
        }

        int index = FindFreeIndex(ways);
        InitRects(index, ways, slotSocket, slaveRowIndex);
    }

    /// <summary>
    /// Walks up ParentObject links and returns the first object, starting with curObj itself, that
    /// is an IControlDevice, or null when the chain ends.
    /// </summary>
    private IControlDevice GetParentControlDevice(IAcadObject curObj)
    {
        if (curObj == null)
            return null;

        return curObj as IControlDevice ?? GetParentControlDevice(curObj.ParentObject);
    }

    /// <summary>
    /// Adds the link to the A2Rect of each row on each path. The first and last rows of a path are
    /// flagged as start rects, and the row whose RowIndex equals masterRowInedex as the master
    /// rect. Start, end and directions are then set from the combined rects.
    /// </summary>
    private void InitRects(int index, List<WayToDevice> way, IOpsSlotSocket slotSocket, int masterRowInedex)
    {
        foreach (WayToDevice wayToDevice in way)
        {
            for (int locRowIndex = 0; locRowIndex < wayToDevice.Way.Count; locRowIndex++)
            {
                if (wayToDevice.Way[locRowIndex].A2 is not A2Rect a2)
                    return;

                bool isStartRect = locRowIndex == 0 || locRowIndex == wayToDevice.Way.Count - 1;
                bool locIsMasterRect = a2.RowIndex == masterRowInedex;
                a2.AddInterfaceLink(slotSocket, index, isStartRect, locIsMasterRect);
            }
        }

        MarkEndRects(way, index, masterRowInedex);
    }

    /// <summary>
    /// Each rect is kept once even when paths share rows. After sorting, the first rect gets
    /// MarkStart and the last gets MarkEnd, but only when there are at least two.
    /// </summary>
    private void MarkEndRects(List<WayToDevice> way, int index, int masterRowIndex)
    {
        List<A2Rect> rects = [];
        foreach (WayToDevice wayToDevice in way)
        {
            foreach (OpsSchemaRow OpsSchemaRow in wayToDevice.Way)
            {
                if (OpsSchemaRow.A2 is not A2Rect a2)
                    continue;

                if (!rects.Contains(a2))
                    rects.Add(a2);
            }
        }

        CollectionUtills.InsertionSort(rects);
        if (rects.Count > 1)
        {
            rects[0].MarkStart(index);
            rects[^1].MarkEnd(index);
        }

        // Direction is relative to the master row: a rect with a higher row index gets DOWN and a
        // lower one gets UP. A rect on the master row gets DOWN when first in the sorted list, UP
        // when last, and DOWN and UP combined in between. With rects sorted as rows 3, 5 and 8 and
        // master 5, they get UP, both, and DOWN.
        for (var locIndex = 0; locIndex < rects.Count; locIndex++)
        {
            A2Rect rect = rects[locIndex];
            SchemaInterfaceDirection direction;
            if (rect.RowIndex > masterRowIndex)
            {
                direction = SchemaInterfaceDirection.DOWN;
            }
            else if (rect.RowIndex < masterRowIndex)
            {
                direction = SchemaInterfaceDirection.UP;
            }
            else
            {
                if (locIndex != 0 && locIndex != rects.Count - 1)
                    direction = SchemaInterfaceDirection.DOWN | SchemaInterfaceDirection.UP;
                else if (locIndex == 0)
                    direction = SchemaInterfaceDirection.DOWN;
                else if (locIndex == rects.Count - 1)
                    direction = SchemaInterfaceDirection.UP;
                else
                    direction = SchemaInterfaceDirection.NONE;
            }

            rect.SetDirection(index, direction);
        }
    }

    /// <summary>
    /// Returns the smallest index from 0 upward that no A2Rect on the given paths reports through
    /// ContainsIndex. If 0 and 1 are taken it returns 2, and with no paths it returns 0.
    /// </summary>
    private int FindFreeIndex(List<WayToDevice> way)
    {
        int index = 0;
        while (true)
        {
            var locFound = true;
            foreach (WayToDevice wayToDevice in way)
            {
                foreach (OpsSchemaRow OpsSchemaRow in wayToDevice.Way)
                {
                    if (OpsSchemaRow.A2 is not A2Rect a2)
                        continue;

                    if (!a2.ContainsIndex(index))
                        continue;

                    locFound = false;
                    break;
                }

                if (!locFound)
                    break;
            }

            if (locFound)
                break;

            index++;
        }

        return index;
    }

    /// <summary>
    /// Получает путь к устройству
    /// </summary>
    /// <param name="rowIndex">Индекс строки, от которой прокладывается путь</param>
    /// <param name="result">Набор всех строк схемы</param>
    /// <param name="opsDev">Устройство до которого нужно проложить путь</param>
    /// <returns>Рассчитанный путь</returns>
    private WayToDevice GetWay(int rowIndex, List<OpsSchemaRow> result, IControlDevice opsDev)
    {
        var slaveRowIndex = -1;
        for (var locRowIndex = 0; locRowIndex < result.Count; locRowIndex++)
        {
            var locRow = result[locRowIndex];
            if (locRow.A3 is not A3Rect a3)
                continue;
            // The comparison is by reference, and the first matching row wins.
            if (a3.ControlDevice != opsDev)
                continue;

            slaveRowIndex = locRowIndex;
            break;
        }

        if (slaveRowIndex == -1)
            return null;

        // No path is made when the device is on no row or sits on the start row itself.
        if (slaveRowIndex == rowIndex)
            return null;

        WayToDevice locResult = new();
        var shift = rowIndex > slaveRowIndex ? -1 : +1;
        // Starting one step before rowIndex lets the do-loop include both ends. From row 2 to row
        // 5 it visits 2, 3, 4, 5; from 5 to 2 it visits 5, 4, 3, 2.
        var locRowtIndex = rowIndex - shift;
        do
        {
            locRowtIndex += shift;
            OpsSchemaRow locCurRow = result[locRowtIndex];
            // A non-rect A2 is wrapped in a new A2Rect built from it and written back to the row,
            // so later passes find the rect. The new rect takes the row's A3Rect when it has no A3
            // of its own.
            if (locCurRow.A2 is not A2Rect locA2)
            {
                locA2 = new A2Rect(locCurRow.A2)
                {
                    RowIndex = locRowtIndex,
                };
                locCurRow.A2 = locA2;
                if (locCurRow.A3 is A3Rect { } locA3 && locA2.A3 == null)
                {
                    locA2.A3 = locA3;
                }
            }

            locResult.Way.Add(locCurRow);
        } while (locRowtIndex != slaveRowIndex);
        return locResult;
    }

    /// <summary>
    /// Получает по результирующей строке список владельческих слотов для устройств находящихся на отдельных линиях связи
    /// </summary>
    private IEnumerable<IOpsSlotSocket> GetMasterInterfaceLink(IBusDevice cd)
    {
        List<IOpsSlotSocket> locResult = [];
        IEnumerable<IOpsSlotSocket> locIntfLinks = cd.GetMasterSlotSockets();
        foreach (IOpsSlotSocket locIntfLink in locIntfLinks)
        {
            if (locIntfLink.LinkType == OpsLinkTypeEnum.UNDEFINED || locIntfLink.Slaves.Count == 0)
                continue;

            locResult.Add(locIntfLink);
        }

        return locResult;
    }
}
