/*
 * Builds the ASU project schema and opens a store over it. Schema lists the project tables in a
 * fixed order, and each table states, through GoesWith and GoesWithId, which rows its records go
 * with; for example, a cabinet goes with its system element. A zero id is mapped to null, meaning
 * no related row: a parent element, host or rail id of 0 links nothing. A spatial place goes with
 * a row only when AsuSpatialKeys.RowOf recognises its key's table, and a scheme goes with a system
 * element only when its PartKind is None. OpenStore joins the data source, this schema, an
 * AsuCatalog and the deferred actions into one ProjectStore.
 */
using System.Collections.Immutable;
using System.Reflection;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.Core.ProjectModel.Tables
{
    /// <summary>
    /// Schéma projektu ASU: tabuľky projektu a väzby ich záznamov na záznamy, s ktorými idú.
    /// </summary>
    public static class AsuTables
    {
        /// <summary>
        /// Skutočné úložisko projektu nad databázou <paramref name="dataSource"/> so schémou <see cref="Schema"/>.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="dataSource"/> je nezadaný.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="deferred"/> je nezadaný.
        /// </exception>
        public static ProjectStore OpenStore(IDataSource dataSource, IDeferredActions deferred)
        {
            Guard.ThrowIf.Argument.IsNull(dataSource, nameof(dataSource));
            Guard.ThrowIf.Argument.IsNull(deferred, nameof(deferred));
            // The catalog is built over the same data source's DataTypedSources, so catalog
            // objects for this store's rows are looked up in that source. Both arguments are
            // checked first, so a null fails before any store or catalog exists.
            return new ProjectStore(dataSource, Schema, new AsuCatalog(dataSource.DataTypedSources), deferred);
        }

        /// <summary>
        /// Passed to ProjectSchema together with the tables. It returns true only for a property
        /// named exactly CatalogObject whose ReflectedType implements ICatalogReference; the null
        /// checks let a null property, or one without a reflected type, return false instead of
        /// throwing. For example, CatalogObject on a type implementing ICatalogReference gives
        /// true, while a CatalogObject property on any other type gives false.
        /// </summary>
        private static bool KeepsCatalogObject(PropertyInfo? property) => property is not null
            && property.Name == "CatalogObject" && property.ReflectedType is not null
            && typeof(ICatalogReference).IsAssignableFrom(property.ReflectedType);

        /// <summary>
        /// Tabuľky ASU projektu vrátane priestorových tabuliek a väzby ich záznamov.
        /// </summary>
        public static ProjectSchema Schema { get; } = new ProjectSchema(ImmutableArray.Create<IProjectTable>(
            new ProjectTable<DbAsuSystemElement>()
                .GoesWithId <DbAsuSystemElement>(element => element.ParentElementId != 0 ? element.ParentElementId : null),
            new ProjectTable<DbAsuCabinet>()
                .GoesWith<DbAsuSystemElement>(cabinet => cabinet.Element),
            new ProjectTable<DbAsuNodeInstance>()
                .GoesWith<DbAsuSystemElement>(node => node.Element)
                .Detaches<DbAsuCabinet>(node => node.Cabinet, node => node.Cabinet = null!),
            new ProjectTable<DbAsuCabinetDevice>()
                .GoesWith<DbAsuCabinet>(device => device.Cabinet)
                .GoesWithId<DbAsuCabinetDevice>(device => device.HostId != 0 ? device.HostId : null),
            new ProjectTable<DbAsuSignalLink>()
                .GoesWith<DbAsuNodeInstance>(link => link.Node)
                .GoesWith<DbAsuCabinetDevice>(link => link.Controller),
            new ProjectTable<DbAsuSignalText>()
                .GoesWith<DbAsuNodeInstance>(text => text.Node),
            new ProjectTable<DbAsuSignalAction>()
                .GoesWith<DbAsuNodeInstance>(action => action.Node),
            new ProjectTable<DbAsuNodePart>()
                .GoesWith<DbAsuNodeInstance>(part => part.Node),
            new ProjectTable<DbAsuNodeDevice>()
                .GoesWith<DbAsuNodeInstance>(device => device.Node),
            new ProjectTable<DbAsuCabinetPlacement>()
                .GoesWith<DbAsuCabinet>(placement => placement.Cabinet)
                .GoesWith<DbAsuCabinetDevice>(placement => placement.Device)
                .GoesWith<DbAsuNodeInstance>(placement => placement.Node)
                .GoesWith<DbAsuSignalAction>(placement => placement.Action)
                .GoesWithId<DbAsuCabinetPlacement>(placement => placement.RailId != 0 ? placement.RailId : null),
            new ProjectTable<DbAsuDeviceLink>()
                .GoesWith<DbAsuCabinetDevice>(link => link.FirstDevice)
                .GoesWith<DbAsuCabinetDevice>(link => link.SecondDevice)
                .GoesWith<DbAsuNodeInstance>(link => link.FirstNode)
                .GoesWith<DbAsuNodeInstance>(link => link.SecondNode),
            new ProjectTable<DbAsuCableLine>()
                .GoesWith<DbAsuCabinetDevice>(line => line.Device)
                .GoesWith<DbAsuNodeInstance>(line => line.Node)
                .GoesWith<DbAsuDeviceLink>(line => line.Link),
            new ProjectTable<DbAsuCable>()
                .GoesWith<DbAsuNodeInstance>(cable => cable.Node)
                .GoesWith<DbAsuDeviceLink>(cable => cable.Link),
            new ProjectTable<DbSpatialLevel>(),
            new ProjectTable<DbSpatialPlan>(),
            new ProjectTable<DbSpatialPlace>()
                .GoesWith(place => AsuSpatialKeys.RowOf(SpatialKey.Of(place))),
            new ProjectTable<DbSpatialRoom>(),
            new ProjectTable<DbAsuScheme>()
                .GoesWithId<DbAsuSystemElement>(scheme => scheme.PartKind == SchemePartKind.None ? scheme.PartId : null)
        ), KeepsCatalogObject);
    }
}
