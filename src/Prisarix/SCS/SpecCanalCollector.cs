/*
 * A concrete canal collector that registers BoM builders for three mount-system record types. It
 * gathers fittings through a separate fitting collector and adds them to the same result container
 * as the canal equipment.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;

namespace Prisarix.SCS
{
    public sealed class SpecCanalCollector : SpecCanalCollectorBase
    {
        public SpecCanalCollector(bool segregateByHeight = false) : base(segregateByHeight)
        {
            // The base looks builders up by the exact runtime type of the mount system, so
            // subclasses of these types find no builder.
            MountSystemBoM.Add(typeof(DbCcMountSystem), new CcMountSystemBomBuilder());
            MountSystemBoM.Add(typeof(DbGcMountSystem), new GcMountSystemBomBuilder());
            MountSystemBoM.Add(typeof(DbTbMountSystem), new TbMountSystemBomBuilder());
        }

        protected override void CollectFittings(IAcadNet net,
            HashSet<IDbSpecificationObject> objList, HashSet<IDbSpecificationObject> rootSpecObjects,
            IMarkersFiltersInfo specFiltersInfo, ISpecCanalCollectorContainer resultContainer)
        {
            // A new collector is created on each call; its result set is merged into the shared
            // container.
            var fittingCollector = new SpecCanalFittingCollector();
            resultContainer.AppendDbObjects(fittingCollector.CollectObjects(net, objList, rootSpecObjects, specFiltersInfo));
        }
    }
}
