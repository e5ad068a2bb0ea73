using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Tables
{
    /// <summary>
    /// Katalóg ASU projektu: tabuľky prevzaté z katalógu a dohľadanie katalógových objektov,
    /// na ktoré odkazujú záznamy projektu.
    /// </summary>
    internal sealed class AsuCatalog : IProjectCatalog
    {
        /// <summary>
        /// Tabuľky prevzaté z katalógu: šablóny uzlov, prepojenia, vodiče, typy zariadení šablón,
        /// tabuľky samostatných zariadení, podradené tabuľky ovládačov, skrine, panely, grafika
        /// a prefabrikované súpravy.
        /// </summary>
        private static readonly ImmutableArray<Type> CatalogTables = ImmutableArray.ToImmutableArray(
            new[] { typeof(DbAsuNodeTemplate), typeof(Prisarix.OPS.Db.DbTables.DbOpsLinks.DbOpsLink), typeof(Prisarix.ObjectLib.WireCommon.Db.DbWires.ElWire) }
            .Concat(DbAsuNodeTemplate.DeviceTypes)
            .Concat(Kinds.StandaloneDeviceKind.Tables).Concat(((Prisarix.ObjectLib.ASU.Db.Kinds.CabinetDeviceKind)Prisarix.ObjectLib.ASU.Db.Kinds.ControllerKind.Instance).ChildTables)
            .Concat(new[]
            {
                typeof(Prisarix.OPS.Db.DbTables.DbDevices.DbOpsShell),
                typeof(Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards.DbScsShellDistr),
                typeof(Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards.DbScsShellUtility),
                typeof(Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels.DbScsOrganaizerPanel),
                typeof(Prisarix.Graphic.Db.DbGraphic),
                typeof(Prisarix.CAE.Db.DbDevice.DbPrefabModelKit)
            }).Distinct());
        /// <summary>Katalóg poskytovaný databázou projektu, v ktorom sa dohľadávajú katalógové objekty.</summary>
        private readonly Prisarix.Data.IDataTypedSourceCollection _tables;
        /// <summary>Vytvorí katalóg nad katalógom projektu <paramref name="tables"/>.</summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="tables"/> je nezadaný.
        /// </exception>
        public AsuCatalog(Prisarix.Data.IDataTypedSourceCollection tables)
        {
            // The collection is held as given and searched on each resolve and remember, so later
            // changes to it are visible here.
            Guard.ThrowIf.Argument.IsNull(tables, nameof(tables));

            _tables = tables;
        }
        /// <inheritdoc cref="IProjectCatalog.Tables" />
        public ImmutableArray<Type> Tables => CatalogTables;

        /// <inheritdoc cref="IProjectCatalog.Resolve" />
        public void Resolve(object row)
        {
            Guard.ThrowIf.Argument.IsNull(row, nameof(row));

            // Rows that do not implement ICatalogReference are left untouched, so resolving any
            // project row is allowed and costs only a type test.
            if (row is ICatalogReference reference)
            {
                // The found object overwrites CatalogObject on every call, so resolving the same
                // row again refreshes the reference rather than keeping a stale one.
                reference.CatalogObject = CatalogReferences.Find(_tables, reference);
            }
        }

        /// <inheritdoc cref="IProjectCatalog.Remember" />
        public void Remember(object row)
        {
            Guard.ThrowIf.Argument.IsNull(row, nameof(row));

            if (row is ICatalogReference reference)
            {
                // Like Resolve, this acts only on catalog references; other rows pass through
                // without effect.
                CatalogReferences.Remember(_tables, reference);
            }
        }
    }
}
