using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Electrica;

namespace Prisarix.SCS
{
    /// <summary>
    /// Adds the control cables of the listed objects to the specification: every control port
    /// reached from an object (its own ports, and the ports its control panels are wired to) gives
    /// its full cable length times its cable count, summed into one row per wire card. A port
    /// reached from both of its ends counts once; a port without a wire card is left out.
    /// </summary>
    public sealed class SpecControlCableCollector : IExtraObjectCollector
    {
        private readonly IScsControlCableMaster _controlCableMaster;

        public SpecControlCableCollector(IScsControlCableMaster controlCableMaster)
        {
            Guard.ThrowIf.Argument.IsNull(controlCableMaster, nameof(controlCableMaster));
            _controlCableMaster = controlCableMaster;
        }

        public HashSet<IDbSpecificationObject> CollectObjects(IAcadNet net,
            HashSet<IDbSpecificationObject> rootObjects,
            HashSet<IDbSpecificationObject> rootSpecObjects,
            IMarkersFiltersInfo specFiltersInfo)
        {
            var ports = new HashSet<ElControlPort>();
            foreach (var owner in rootObjects.OfType<IAcadObject>())
            foreach (var connection in _controlCableMaster.GetConnections(owner, true))
            {
                var port = connection.Port;
                if (port is null || port.DbId <= 0)
                    continue;
                if (port is IMarkableObject markable && !specFiltersInfo.ShowObject(markable))
                    continue;
                ports.Add(port);
            }

            var rows = new Dictionary<int, ElControlCableRef>();
            foreach (var port in ports)
            {
                if (!rows.TryGetValue(port.DbId, out var row))
                {
                    row = new ElControlCableRef { DbId = port.DbId };
                    rows.Add(port.DbId, row);
                }

                row.SpecCount += port.FullCableLength * port.CableCount;
            }

            return new HashSet<IDbSpecificationObject>(rows.Values);
        }
    }
}
