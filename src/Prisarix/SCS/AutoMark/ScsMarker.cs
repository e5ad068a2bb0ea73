/*
 * Numbers and labels SCS workplaces, their ports, cabinet panels and other labelled nodes of a
 * network model in one pass. MarkObjects resets the shared mark counters and builds a building,
 * floor and room table from the floor contours. It then sorts the nodes into per-type lists and
 * gives ports and workplaces their default marks. Next it marks cabinet panels, attaches LAN ports
 * and renumbers workplaces floor by floor and room by room, then marks the remaining nodes and
 * saves modified objects. The lists and the building table are instance state, filled by FillModel
 * and LoadObjects and read by every later step, so the order of calls in MarkObjects matters.
 */
namespace Prisarix.SCS.AutoMark
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Prisarix.Acad;
    using Prisarix.Acad.BuildingModel;
    using Prisarix.Acad.Ifaces;
    using Prisarix.Acad.Ifaces.Contours;
    using Prisarix.CAE;
    using Prisarix.CAE.BuildingModel;
    using Prisarix.CAE.MarkService;
    using Prisarix.CAE.Objects.Opening;
    using Prisarix.CAE.RoomsAndFloors;
    using Prisarix.ObjectLib.SCS.Enums;
    using Prisarix.ObjectLib.WireCommon.BuildingModel;
    using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
    using Prisarix.ObjectLib.WireCommon.Traces.Trace;
    using Prisarix.Studio;
    using Prisarix.Studio.NoteCore;
    using Prisarix.Utils;

    /// <summary>
    /// Маркировка объектов
    /// </summary>
    public sealed class ScsMarker
    {
        /// <summary>
        /// Replaced from the settings service at the start of each MarkObjects run; GetWpNumber
        /// uses it to choose the format of the workplace number.
        /// </summary>
        private NumWpAlgorithms _markWpAlg = NumWpAlgorithms.ПоНомеруПомещенияИПорядковомуНомеруРабочегоМеста;

        /// <summary>
        /// Read once in the constructor and passed to every UpdateNotes call.
        /// </summary>
        private readonly NotePattern _pattern;
        private readonly IScsLanPortAttacher _scsLanPortAttacher;
        private readonly ICaeMarkableService _caeMarkableService;
        private readonly IScsValueSettingService _scsValueSettingService;
        private readonly INoteService _noteService;
        private readonly ICursor _cursor;

        private readonly List<ScsPort> _ports = new List<ScsPort>();

        private readonly List<ScsWorkPlace> _workPlaces = new List<ScsWorkPlace>();

        private readonly List<ScsShellDistr> _shellList = new List<ScsShellDistr>();

        private readonly List<ScsPhoneCrossWp> _wpCrossList = new List<ScsPhoneCrossWp>();

        /// <summary>
        /// Holds nodes whose runtime type is one of the types listed in LoadObjects, or derives
        /// from one, and that are AcadNode; MarkOtherNodes marks them and refreshes their notes.
        /// </summary>
        private readonly List<IAcadNode> _nodeObjects = new List<IAcadNode>();

        /// <summary>
        /// Floor-level counters per port type; DoMarkingOnFloor clears them for each floor, so
        /// NumTypeIndex runs on across all rooms of one floor.
        /// </summary>
        private readonly List<PortCounterCashe> _portTypedCounters = new List<PortCounterCashe>();
        private BimComplex _buildingTable;

        /// <inheritdoc />
        public ScsMarker(IScsLanPortAttacher scsLanPortAttacher, 
                                ICaeMarkableService caeMarkableService,
                                IScsValueSettingService scsValueSettingService,
                                INoteService noteService, 
                                ICursor cursor)
        {
            Guard.ThrowIf.Argument.IsNull(scsLanPortAttacher, nameof(scsLanPortAttacher));
            Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
            Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));
            Guard.ThrowIf.Argument.IsNull(cursor, nameof(cursor));

            Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
            _scsLanPortAttacher = scsLanPortAttacher;
            _caeMarkableService = caeMarkableService;
            _scsValueSettingService = scsValueSettingService;
            _noteService = noteService;
            _cursor = cursor;
            _pattern = _noteService.GetPattern();
        }

        /// <summary>
        /// Выполнить маркировку
        /// </summary>
        /// <param name="net"></param>
        public void MarkObjects(IAcadNet net)
        {
            // Resets the mark counters before anything is marked, so panel and other-node
            // numbering starts again on every run.
            _caeMarkableService.ResetCounters();

            _markWpAlg = _scsValueSettingService.NumWpAlgorithm;
            using (_cursor.SetCursor(Cursors.Wait))
            {
                // The building table must exist before DoMarking walks its buildings and floors.
                FillModel(net);
                LoadObjects(net);

                // Workplaces that DoMarking never reaches keep the default mark and the -1 indexes
                // set here.
                MarkPortsByDefaultRoom();
                MarkShellPanels();

                _scsLanPortAttacher.AttachPorts(_shellList, _workPlaces);

                // FillCrossWp runs before the numbering, and FillCrossWpPortToName runs after
                // DoMarking has assigned the port names.
                ScsCrossWpFillerService.FillCrossWp(_wpCrossList);
                DoMarking();
                ScsCrossWpFillerService.FillCrossWpPortToName(_wpCrossList);
                MarkOtherNodes();
                // Changes made through Modify during the run are saved together here.
                net.ModelObjects.SaveMeModifiedObjects();
            }
        }

        private void LoadObjects(IAcadNet net)
        {
            net.LoadNotes();

            var types = new List<Type>
            {
                typeof (ScsShellDistr),
                typeof (ScsPhoneCross),
                typeof (ScsPhoneCrossWp),
                typeof (ScsHatch),
                typeof (ScsServiceColumn),
                typeof (ScsAtc),
                typeof (ScsTrace),
                typeof (ScsVericalTrace),
                typeof (ScsVerticalStand),
                typeof (ScsTraceBreak),
                typeof (RoomContour),
                typeof (AcadOpeningKit),
                typeof (AcadAttributeNote),
                typeof (AcadTextElement),
                typeof (ScsWorkPlace)
            };

            // The type tests are independent, so a node can land in several lists and also in
            // _nodeObjects.
            foreach (var node in net.Nodes)
            {
                #region Создание спсков и букв маркировки

                if (node is ScsPort) _ports.Add(node as ScsPort);
                if (node is ScsWorkPlace) _workPlaces.Add(node as ScsWorkPlace);
                if (node is ScsShellDistr) _shellList.Add(node as ScsShellDistr);
                if (node is ScsPhoneCrossWp) _wpCrossList.Add(node as ScsPhoneCrossWp);

                #endregion

                // IsAssignableFrom lets subclasses of the listed types match as well.
                if (types.Any(t => t.IsAssignableFrom(node.GetType()))
                    && node is AcadNode)
                    _nodeObjects.Add(node as AcadNode);
            }
        }

        private void FillModel(IAcadNet net)
        {
            var contoursList = net.Nodes.OfType<IBuildingModelFloorContour>()
                                        .Select(obj => obj)
                                        .ToList();
            // Its Buildings, Floors and Rooms drive the traversal order in DoMarking.
            _buildingTable = new BimComplex(contoursList);            
        }

        private void MarkPortsByDefaultRoom()
        {
            #region Установить статус "не маркировать" для объектов находящихся вне помещений

            foreach (var port in _ports)
            {
                // A port whose owner is not a workplace gets its default name, because the null
                // result falls back to true; the port is modified either way.
                if ((port.MainAcadNodeOwner as ScsWorkPlace)?.IsDoMarking ?? true)
                    port.PortName = port.PortMark;
                port.Modify();
            }

            foreach (var wp in _workPlaces)
            {
                // -1 marks the workplace as not yet numbered; DoMarkingInRoom overwrites it for
                // every workplace on a floor.
                wp.NumRoomIndex = -1;
                wp.NumFloorIndex = -1;
                if (wp.IsDoMarking)
                    wp.MarkName = wp.Mark;
                wp.Modify();
            }

            #endregion
        }

        /// <summary>
        /// Маркировка других нод
        /// </summary>
        private void MarkOtherNodes()
        {
            // Only ILabeledObject nodes are marked, but notes are refreshed for every collected
            // node.
            MarkObjects(_nodeObjects);
            foreach (var nodeObject in _nodeObjects)
            {
                _noteService.UpdateNotes(nodeObject, _pattern);
            }
        }

        /// <summary>
        /// Маркировка объектов
        /// </summary>
        /// <param name="otherNodes"></param>
        private void MarkObjects(IReadOnlyList<IAcadNode> otherNodes)
        {
            // Marking runs through the service whose counters were reset at the start of
            // MarkObjects.
            var caeMarkable = new CaeMarkable(_caeMarkableService);

            foreach (var labeledObject in otherNodes.OfType<ILabeledObject>())
            {
                caeMarkable.AddMarkableObject(labeledObject);
            }
            caeMarkable.DoMark();
        }

        private void DoMarking()
        {
            // Buildings and floors are visited in table order, and each floor numbers its
            // workplaces independently.
            foreach (var building in _buildingTable.Buildings)
            {
                foreach (var floor in building.Floors)
                {
                    DoMarkingOnFloor(floor);
                }
            }
        }

        private void DoMarkingOnFloor(IFloor floor)
        {
            _portTypedCounters.Clear();
            var floorWpIndex = 1;

            // Workplaces outside every room are numbered first under room name "-", so they take
            // the lowest floor indexes. For example, 2 free workplaces and a room with 3 give
            // floor indexes 1 and 2, then 3 to 5, with room indexes 1 to 3.
            var freeWps = floor.AreaObjects
                .OfType<ScsWorkPlace>()
                .Where(f =>
                    f.AreaContours.All(a => !(a is RoomContour)))
                .ToList();
            floorWpIndex = DoMarkingInRoom(GetSortedWp(freeWps).ToList(), "-", floorWpIndex);

            foreach (var floorRoom in floor.Rooms)
            {
                var roomName = floorRoom.Contour.RoomName;
                var roomWps =
                    GetSortedWp(floorRoom.Contour.AreaObjects.OfType<ScsWorkPlace>())
                    .ToList();

                floorWpIndex = DoMarkingInRoom(roomWps, roomName, floorWpIndex);
            }
        }

        /// <summary>
        /// Returns the next free floor index, which is threaded through all rooms of the floor.
        /// </summary>
        private int DoMarkingInRoom(IEnumerable<ScsWorkPlace> wpList, string roomName, int floorWpIndex)
        {
            var roomWpIndex = 1;
            // A new counter for each room, so per-room port-type numbering restarts at 1.
            var portTypeCounter = new PortTypeCounter();

            foreach (var workPlace in wpList)
            {
                workPlace.NumRoomIndex = roomWpIndex;
                workPlace.NumFloorIndex = floorWpIndex;

                foreach (var port in workPlace.WpPorts)
                {
                    if (port.PortType != null)
                    {
                        // With two ports of type T in room A and one in room B, the floor indexes
                        // are 1, 2, 3 and the room indexes are 1, 2, 1.
                        var counter = GetCounter(port.PortType.PortType);
                        counter.Counter += 1;
                        port.NumTypeIndex = counter.Counter;
                        port.NumTypeRoomIndex = portTypeCounter.GetCounter(port.PortType.PortType);
                    }
                    else
                    {
                        // Ports without a type take -1 and do not advance any counter.
                        port.NumTypeIndex = -1;
                        port.NumTypeRoomIndex = -1;
                    }
                }

                roomWpIndex++;
                floorWpIndex++;

                // The indexes were stored on the workplace before the increments, so the mark uses
                // the current values.
                MarkWorkPlaces(roomName, workPlace);
            }

            return floorWpIndex;
        }

        /// <summary>
        /// A linear search; the first request for a type creates a counter at 0, which the caller
        /// raises to 1.
        /// </summary>
        private PortCounterCashe GetCounter(string portTypeName)
        {
            foreach (var counter in _portTypedCounters)
            {
                if (counter.PortType == portTypeName)
                    return counter;
            }
            var counterCashe = new PortCounterCashe
            {
                PortType = portTypeName
            };
            _portTypedCounters.Add(counterCashe);
            return counterCashe;
        }

        /// <summary>
        /// Workplaces with RoomUserIndex above 0 come first, sorted by ScsRoomWpSort; the rest
        /// follow in input order.
        /// </summary>
        private IEnumerable<ScsWorkPlace> GetSortedWp(IEnumerable<ScsWorkPlace> workPlaces)
        {
            var userWp = new List<ScsWorkPlace>();
            var freeWp = new List<ScsWorkPlace>();
            foreach (var place in workPlaces)
            {
                if (place.RoomUserIndex <= 0)
                    freeWp.Add(place);
                else
                    userWp.Add(place);
            }
            userWp.InsertionSort(new ScsRoomWpSort());
            var result = new List<ScsWorkPlace>();
            result.AddRange(userWp);
            result.AddRange(freeWp);
            return result;
        }

        private void MarkWorkPlaces(string roomName, ScsWorkPlace wp)
        {
            // Computed first because it also writes each port's name.
            var portMark = GetPortMarkName(wp);
            wp.PortMarkName = portMark;
            wp.RoomName = roomName;

            // With Mark "WP", room "101" and room index 2, the first algorithm gives "WP.101.2";
            // the floor-index algorithm with index 5 gives "WP.5"; any other value gives "WP.".
            if (wp.IsDoMarking)
                wp.MarkName = wp.Mark + '.' + GetWpNumber(wp, roomName);

            wp.MarkPortCords();

            wp.Save();
            // Notes are refreshed after Save, so they read the new mark.
            _noteService.UpdateNotes(wp, _pattern);
        }

        private string GetWpNumber(ScsWorkPlace wp, string roomName)
        {
            switch (_markWpAlg)
            {
                case NumWpAlgorithms.ПоНомеруПомещенияИПорядковомуНомеруРабочегоМеста:
                    return roomName + '.' + wp.NumRoomIndex;
                case NumWpAlgorithms.ПоНомеруРМВСоответствииСАлгоритмомНумерацииРаботныхМест:
                    return wp.NumFloorIndex.ToString();
            }
            return string.Empty;
        }

        private string GetPortMarkName(ScsWorkPlace wp)
        {
            var result = string.Empty;
            foreach (var port in wp.WpPorts)
            {
                var portNum = BuildPortName(wp, port);

                // The separator goes before every port name except the first, for example "A, B".
                if (result != string.Empty) result += ", ";

                //Если помещение маркируется, то маркировать порты
                if (wp.IsDoMarking)
                    port.PortName = portNum;

                result += portNum;
            }
            return result;
        }

        [SuppressMessage("Расположение", "MA0051:Метод слишком длинный", Justification = "<Ожидание>")]
        private string BuildPortName(IAcadObject wp, ScsPort port)
        {
           // Uses the first floor and room contours; a workplace that is not an IAreaObject or
           // lacks a contour gets "-" for each missing part.
           var floorContour =
                (wp as IAreaObject)?.AreaContours.OfType<ScsFloorContour>()
                                   .FirstOrDefault();

            var roomContour =
                (wp as IAreaObject)?.AreaContours.OfType<RoomContour>()
                                   .FirstOrDefault();

            port.BuildingIndex = floorContour?.BuildingIndex.ToString() ?? "-";
            port.RoomFloor = floorContour?.Number ?? "-";
            port.RoomName = roomContour?.RoomName ?? "-";

            // MaskPrp is read only after the building, floor and room properties have been set.
            return port.MaskPrp;
        }

        /// <summary>
        /// Маркировать панельки на шкафах
        /// </summary>
        private void MarkShellPanels()
        {
            foreach (var shell in _shellList)
            {
                foreach (var panel in shell.GetChildren<IScsPanel>())
                {
                    // Panels with IsDoMarking false are skipped and keep their existing mark.
                    if (panel.IsDoMarking)
                        MarkPanel(panel);
                }
            }
        }

        private void MarkPanel(IScsPanel panel)
        {
            _caeMarkableService.MarkObject(panel);
            panel.SaveMe();
        }

        private sealed class PortCounterCashe
        {
            public string PortType { get; set; }

            public int Counter { get; set; }
        }

        private sealed class PortTypeCounter
        {
            /// <summary>
            /// Returns 1 on the first call for a type, then 2, 3 and so on.
            /// </summary>
            public int GetCounter(string portType)
            {
                if (!_counter.ContainsKey(portType))
                    _counter.Add(portType, 1);

                var result = _counter[portType];
                _counter[portType]++;
                return result;
            }

            private readonly IDictionary<string, int> _counter = new Dictionary<string, int>();

        }

    }
}
