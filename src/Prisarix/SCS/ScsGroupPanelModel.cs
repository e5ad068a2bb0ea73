/*
 * Lays out UTP switch panels for a group of ports, either as one pool or split per floor. The
 * caller fills Ports and GroupPanel, then calls BuildLevels, CalculatePanelCount and BuildPanels
 * in that order, since each step reads the Floor state the one before it left. GetPanels,
 * ReconnectPorts and SaveAllPorts then work on that result. Ports without a room, and every port
 * when level distribution is off, go to a separate catch-all Floor.
 */
namespace Prisarix.SCS
{
    using System.Collections.Generic;
    using CAE.RoomsAndFloors;
    using JetBrains.Annotations;

    internal sealed class ScsGroupPanelModel
    {
        #region FIELDS

        public List<ScsSwitchUtpPanel> PhonePanels = new List<ScsSwitchUtpPanel>();

        public List<ScsCommutatorPanel> CommutationPanels = new List<ScsCommutatorPanel>();

        public List<ScsSwitchUtpPanel> SecondViewPanels = new List<ScsSwitchUtpPanel>();

        [UsedImplicitly]
        public List<ScsPort> Ports;

        public List<ScsPort> PhonePorts;

        public List<ScsPort> LanPorts;

        public int PhoneCount;

        public int ComutationCount;

        public int SecondViewCount;

        public ScsGroupPanel GroupPanel;

        public string PanelTitle = string.Empty;

        public string PhoneTitle = string.Empty;

        public string CommutationTitle = string.Empty;

        public string SecondViewTitle = string.Empty;

        /// <summary>
        /// One Floor per room floor number, added in ascending floor order by InitFloors.
        /// </summary>
        private readonly List<Floor> _floors = new List<Floor>();

        /// <summary>
        /// Catch-all floor for ports with no room, or for all ports when distribution by level is
        /// off; replaced on each BuildLevels.
        /// </summary>
        private Floor _unConnectedToFloorPorts = new Floor();

        private readonly Prisarix.Acad.IAcadNet _net;

        #endregion

        #region CONSTRUCTORS

        public ScsGroupPanelModel(Prisarix.Acad.IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            this._net = net;
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Resets both floor collections first, so a repeated call does not add ports twice; a null
        /// Ports makes AddRange or the foreach throw.
        /// </summary>
        internal void BuildLevels()
        {
            _unConnectedToFloorPorts = new Floor();
            _floors.Clear();
            if (!GroupPanel.DistributeByLevel)
            {
                _unConnectedToFloorPorts.AddPorts(Ports);
                return;
            }
            GenerateFloorWithPorts();
        }

        /// <summary>
        /// Every floor, including the catch-all one, sizes its panels against the same prototype,
        /// GroupPanel.Panel.
        /// </summary>
        internal void CalculatePanelCount()
        {
            _unConnectedToFloorPorts.CalcPanels(GroupPanel.Panel);
            foreach (var floor in _floors)
            {
                floor.CalcPanels(GroupPanel.Panel);
            }
        }

        internal void BuildPanels()
        {
            _unConnectedToFloorPorts.CreatePanels(_net, GroupPanel.Panel);
            foreach (var floor in _floors)
            {
                floor.CreatePanels(_net, GroupPanel.Panel);
            }
        }

        /// <summary>
        /// Panels come out floor by floor in ascending floor order, with the catch-all floor's
        /// panels last.
        /// </summary>
        internal List<ScsSwitchUtpPanel> GetPanels()
        {
            var result = new List<ScsSwitchUtpPanel>();
            foreach (var floor in _floors)
            {
                result.AddRange(floor.Panels.ToArray());
            }
            result.AddRange(_unConnectedToFloorPorts.Panels.ToArray());
            return result;
        }

        internal void ReconnectPorts(IShellGroupConnector shellGroupConnector)
        {
            // Each AutoConnect call gets the panels and the ports of a single floor, so one
            // floor's ports are offered only that floor's panels.
            shellGroupConnector.AutoConnect(_unConnectedToFloorPorts.Panels.ToArray(), _unConnectedToFloorPorts.Ports);
            foreach (var floor in _floors)
            {
                shellGroupConnector.AutoConnect(floor.Panels.ToArray(), floor.Ports);
            }
        }

        internal void SaveAllPorts()
        {
            foreach (var port in Ports)
            {
                port.SaveMe();
            }
        }

        #endregion

        #region PRIVATE METHODS

        private void GenerateFloorWithPorts()
        {
            InitFloors();
        }


        private void InitFloors()
        {
            // Sorted by floor number so _floors ends up ascending; ports on floors 3, 1, 3 give
            // two Floor objects, floor 1 and then floor 3.
            var floors = new SortedDictionary<int, List<ScsPort>>();
            var noFloorPorts = new List<ScsPort>();
            foreach (var port in Ports)
            {
                RoomContour room = port.PortRoom;
                if (room == null)
                {
                    noFloorPorts.Add(port);
                    continue;
                }

                int floor = room.RoomFloor;
                if (!floors.ContainsKey(floor))
                {
                    floors.Add(floor, new List<ScsPort>());
                }
                floors[floor].Add(port);
            }

            // Roomless ports join the catch-all floor instead of any numbered floor.
            _unConnectedToFloorPorts.AddPorts(noFloorPorts);

            foreach (var floor in floors)
            {
                var currentFloor = new Floor();
                currentFloor.AddPorts(floor.Value);
                _floors.Add(currentFloor);
            }
        }

        #endregion
    }
}
