/*
 * Builds the patch-cord lines for a specification from the work places in it, but only when
 * automatic patch-cord collection is switched on in settings. Ports of work places that pass the
 * spec filter are grouped by socket manufacturer, port type and cable system. Each group then
 * looks up catalogue patch cords of lengths 1, 2 and 3 that match its key and have its port type
 * on both ends. Each cord found gets a count of two thirds of the group's port count, rounded up.
 * The group list is a field reused across calls and cleared at the start of each collecting run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Guard;
using Prisarix.ObjectLib.SCS.Db.DbCord;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Utils;

namespace Prisarix.SCS.Module
{
    [Component]
    public sealed class ScsPatchCordService : IScsPatchCordService
    {
        private readonly IScsValueSettingService _scsValueSetting;
        /// <summary>
        /// Holds the groups built during the current GetPatchCords call. The list is cleared at the
        /// start of each collecting run and filled by AddPort through GetGroup.
        /// </summary>
        private readonly List<PatchCordGroup> _groups = new List<PatchCordGroup>();

        public ScsPatchCordService(
            IScsValueSettingService scsValueSetting)
        {
            ThrowIf.Argument.IsNull(scsValueSetting,
                nameof(scsValueSetting));

            this._scsValueSetting = scsValueSetting;
        }

        /// <inheritdoc />
        public IEnumerable<ScsPatchCord> GetPatchCords(
            IEnumerable<IDbSpecificationObject> specList,
            IMarkersFiltersInfo specFiltersInfo)
        {
            var list = new List<ScsPatchCord>();

            // With auto-collecting off, the method returns an empty list and leaves groups from
            // any earlier call untouched.
            if (!this._scsValueSetting.DoPatchCordAutoCollecting)
            {
                return list;
            }

            this._groups.Clear();
            foreach (var specObject in specList)
            {
                // Only work places contribute ports; every other spec object is skipped.
                if (!(specObject is ScsWorkPlace
                    workPlace))
                {
                    continue;
                }

                foreach (var scsPort in workPlace.WpPorts.Where(
                             specFiltersInfo.ShowObject))
                {
                    AddPort(
                        scsPort);
                }
            }

            foreach (var group in this._groups)
            {
                // AttachToDb queries the catalogue again for all three lengths each time it is
                // called.
                group.AttachToDb();
                // Every cord found in a group gets the same count, two thirds of the port count
                // rounded up. For example, 4 ports gives 4 * 2 / 3 = 2.67, so SpecCount is 3.
                var portCount = group.PortList.Count * 2d;
                portCount /= 3d;

                // A length with no matching catalogue cord is left out of the result.
                if (group.PatchCord1 != null)
                {
                    list.Add(
                        group.PatchCord1);
                    group.PatchCord1.SpecCount = Math.Ceiling(
                        portCount);
                }

                if (group.PatchCord2 != null)
                {
                    list.Add(
                        group.PatchCord2);
                    group.PatchCord2.SpecCount = Math.Ceiling(
                        portCount);
                }

                if (group.PatchCord3 != null)
                {
                    list.Add(
                        group.PatchCord3);
                    group.PatchCord3.SpecCount = Math.Ceiling(
                        portCount);
                }
            }

            return list;
        }

        private void AddPort(
            ScsPort port)
        {
            // A port is ignored if it has no database port, is not owned by a work place, has a
            // kit that is not a UTP socket, or has a socket with no cable system type.
            if (port?.DbPort == null)
            {
                return;
            }

            if (port.Master is not ScsWorkPlace)
            {
                return;
            }

            if (!((port.DbPort
                   .Parent as ScsPortObjectDbKit
                  )?.Db is DbScsUtpSocket dbSocket)
                || dbSocket.CableSystemType == null)
            {
                return;
            }

            var group = GetGroup(
                dbSocket,
                port);

            // PortList is checked before adding, so a port passed in more than once is counted
            // only once.
            if (!group.PortList.Contains(
                    port))
            {
                group.PortList.Add(
                    port);
            }
        }

        /// <summary>
        /// Searches the groups in order for one with the same manufacturer (plain string equality),
        /// the same port type and the same cable system name. A port whose port type is null never
        /// matches an existing group, so each such port starts a new group of its own.
        /// </summary>
        private PatchCordGroup GetGroup(
            DbScsUtpSocket dbSocket,
            ScsPort port)
        {
            foreach (var group in this._groups)
            {
                if (group.Manufacturer != dbSocket.Manufacturer)
                {
                    continue;
                }

                if (port.PortType is null || group.PortType is null)
                {
                    continue;
                }

                if (port.PortType.PortType != group.PortType.PortType)
                {
                    continue;
                }

                if (dbSocket.CableSystemType is null)
                {
                    continue;
                }

                if (group.CableSystem is null)
                {
                    continue;
                }

                if (dbSocket.CableSystemType.DbName != group.CableSystem.DbName)
                {
                    continue;
                }

                return group;
            }

            // The new group takes its net from the port that created it. All cords built for the
            // group are bound to that net.
            var item = new PatchCordGroup(
                port.Net)
            {
                Manufacturer = dbSocket.Manufacturer,
                PortType = port.PortType,
                CableSystem = dbSocket.CableSystemType
            };
            this._groups.Add(
                item);
            return item;
        }

        private sealed class PatchCordGroup
        {
            private readonly IAcadNet _net;

            public List<ScsPort> PortList { get; } = new List<ScsPort>();

            public PatchCordGroup(
                IAcadNet net)
            {
                this._net = net;
            }

            public string Manufacturer { get; set; }
            public ScsCableSystemType CableSystem { get; set; }
            public ScsPortType PortType { get; set; }

            internal void AttachToDb()
            {
                this.PatchCord1 = null;
                this.PatchCord2 = null;
                this.PatchCord3 = null;

                this.PatchCord1 = GetPatchCord(
                    1d);
                this.PatchCord2 = GetPatchCord(
                    2d);
                this.PatchCord3 = GetPatchCord(
                    3d);
            }

            private ScsPatchCord GetPatchCord(
                double len)
            {
                ScsPatchCord result = null;
                // Queries the active data source for patch cords with this group's cable system
                // id, manufacturer and the given length.
                var source = Prisarix.Data.AddIn.GetActiveSource(typeof(DbScsPatchCord));
                var filter = new DataFilterCompositAnd();
                filter.AddAnd(
                    "CableSystemType",
                    CableSystem.DbId);

                filter.AddAnd(
                    "Manufacturer",
                    Manufacturer);

                filter.AddAnd(
                    "DbLength",
                    len);

                foreach (var item in source.Select<DbScsPatchCord>(
                    filter))
                {
                    // Catalogue cords missing either port are skipped, and both ends must have the
                    // group's port type. The first cord that passes these checks is used.
                    if (item.FirstPort == null)
                    {
                        continue;
                    }

                    if (item.SecondPort == null)
                    {
                        continue;
                    }

                    if (PortType?.PortType != item.FirstPort.PortType)
                    {
                        continue;
                    }

                    if (PortType.PortType != item.SecondPort.PortType)
                    {
                        continue;
                    }

                    // Only the catalogue id is copied onto a new cord bound to the group's net.
                    result = new ScsPatchCord(
                        this._net)
                    {
                        DbId = item.DbId
                    };
                    break;
                }

                return result;
            }

            public ScsPatchCord PatchCord1 { get; private set; }
            public ScsPatchCord PatchCord2 { get; private set; }
            public ScsPatchCord PatchCord3 { get; private set; }
        }
    }
}
