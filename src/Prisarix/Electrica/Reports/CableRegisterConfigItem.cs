/*
 * Holds the options for the cable register report. Each property is stored under the column name
 * in its ColumnInfo attribute. By default, supply/power cables, control cables and region grouping
 * are on, group cables are off, and equal cable supports are aggregated.
 */
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Reflection;
using DbWireCanals = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.Electrica.Reports
{
    public sealed class CableRegisterConfigItem : Prisarix.CAE.Config
    {
        [ColumnInfo(Name = "ShowSupplyAndPowerCables")]
        public bool ShowSupplyAndPowerCables { get; set; } = true;

        [ColumnInfo(Name = "GroupAllRegions")]
        public bool GroupAllRegions { get; set; } = true;
        
        [ColumnInfo(Name = "ShowControlCables")]
        public bool ShowControlCables { get; set; } = true;

        [ColumnInfo(Name = "ShowGroupCables")]
        public bool ShowGroupCables { get; set; } = false;

        /// <summary>
        /// Flagged enum, so several canal types can be combined; the default selects only
        /// UnderFloor.
        /// </summary>
        [ColumnInfo(Name = "ShowCableSupports")]
        public DbWireCanals.ScsCanalTypeFlaggedEnum ShowCableSupports { get; set; } = DbWireCanals.ScsCanalTypeFlaggedEnum.UnderFloor;

        [ColumnInfo(Name = "AggregateSameCabelSupports")]
        public bool AggregateSameCabelSupports { get; set; } = true;
    }
}
