using System;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.Core.ProjectModel.Tables
{
    /// <summary>
    /// Priestorové kľúče a odkazy záznamov ASU projektu.
    /// </summary>
    public static class AsuSpatialKeys
    {
        /// <summary>Tabuľky držiteľov priestorového umiestnenia podľa ich názvu.</summary>
        private static readonly ConstantDictionary<string, Type> PlacedTables = ConstantDictionary.Create<string, Type>(
            ("AsuNodeInstance", typeof(DbAsuNodeInstance)),
            ("AsuCabinet", typeof(DbAsuCabinet)),
            ("AsuSignalAction", typeof(DbAsuSignalAction)));
        /// <summary>Názov tabuľky uzla v ASU 3D riešení.</summary>
        public const string NodeTable = "AsuNodeInstance";
        /// <summary>Názov tabuľky skrine v ASU 3D riešení.</summary>
        public const string CabinetTable = "AsuCabinet";
        /// <summary>Názov tabuľky prvku systému v ASU 3D riešení.</summary>
        public const string ElementTable = "AsuSystemElement";
        /// <summary>Názov tabuľky akcie signálu v ASU 3D riešení.</summary>
        public const string ActionTable = "AsuSignalAction";
        /// <summary>
        /// Priestorový kľúč uzla: jeho identita a <c>UnitId</c> jednotky jeho šablóny; samostatný uzol
        /// má jednotku 0.
        /// </summary>
        public static SpatialKey Of(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));
            Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));

            // A standalone node always gets unit 0 whatever unit is passed, so the same node
            // yields the same key for any template unit; unit must still be non-null.
            return new SpatialKey(NodeTable, node.DbId, node.IsStandalone ? 0 : unit.UnitId);
        }
        /// <summary>Priestorový kľúč skrine.</summary>
        public static SpatialKey Of(DbAsuCabinet cabinet)
        {
            Guard.ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));

            // Cabinets have no units, so the third part is always 0; a cabinet with DbId 7 gives
            // the key (AsuCabinet, 7, 0).
            return new SpatialKey(CabinetTable, cabinet.DbId, 0);
        }
        /// <summary>
        /// Priestorový kľúč akcie signálu.
        /// </summary>
        public static SpatialKey Of(DbAsuSignalAction action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            // Signal actions likewise always use unit 0 and share the key shape with cabinets,
            // told apart only by the table name.
            return new SpatialKey(ActionTable, action.DbId, 0);
        }
        /// <summary>
        /// Kľúč záznamu projektu, ktorý drží priestorový kľúč <paramref name="key"/>: uzol, skriňa alebo akcia
        /// signálu; null pre kľúč inej tabuľky.
        /// </summary>
        public static ProjectRowKey? RowOf(SpatialKey key)
        {
            // The unit part does not matter: every unit of a node belongs to the node's own row.
            return key.Table is { } table && PlacedTables.TryGetValue(table, out var type)
                ? new ProjectRowKey(type, key.Id)
                : null;
        }
        /// <summary>Odkaz na záznam prvku systému ako budovy.</summary>
        public static RowRef Building(DbAsuSystemElement element)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));

            // The building reference names the element table and the element's identity; unlike
            // the spatial keys it carries no unit.
            return new RowRef(ElementTable, element.DbId);
        }
    }
}
