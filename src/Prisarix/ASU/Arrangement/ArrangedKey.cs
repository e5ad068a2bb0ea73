/*
 * Builds value-equal identity keys for arranged parts: each overload fills only its own field and
 * leaves the rest zero, so keys compare by record equality. The placement-row overload reuses the
 * typed overloads, so a row's key equals the key built straight from its device or action.
 */
using Prisarix.ObjectLib.ASU;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Arrangement
{
    /// <summary>Идентичность детали: прибор шкафа, экземпляр узла с юнитом или действие сигнала.</summary>
    public readonly record struct ArrangedKey (int DeviceId, int NodeId, int UnitId, int ActionId = 0)
    {
        public static ArrangedKey Of(DbAsuCabinetDevice  device) { Guard.ThrowIf.Argument.IsNull(device); return new (device.DbId, 0, 0, 0); }
        
        public static ArrangedKey Of(DbAsuNodeInstance   node, DbAsuNodeTemplateUnit unit)
        {
            Guard.ThrowIf.Argument.IsNull(node);
            Guard.ThrowIf.Argument.IsNull(unit);
            
            // ActionId is left at its default 0, so a node key carries only the node and unit ids.
            return new (0, node.DbId, unit.UnitId);
        }
        

        public static ArrangedKey Of(DbAsuSignalAction   action) { Guard.ThrowIf.Argument.IsNull(action); return new (0, 0, 0, action.DbId); }
        
        /// <summary>Ключ ряда плашки: ID прибора, либо действие, либо узел с юнитом.</summary>
        /// <exception cref="ArgumentNullException"/>
        public static ArrangedKey Of(DbAsuCabinetPlacement row)
        {
            Guard.ThrowIf.Argument.IsNull(row);
            
            // A device wins over an action. With neither, a missing node gives NodeId 0 and only
            // UnitId is kept.
            return row.Device is { } device ? Of(device)
                 : row.Action is { } action ? Of(action)
                 : new (0, row.Node?.DbId ?? 0, row.UnitId);
        }
    }
}
