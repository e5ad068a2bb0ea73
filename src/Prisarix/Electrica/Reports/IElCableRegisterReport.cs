/*
 * Read-only options for a cable register report. A flagged enum picks the cable support types to
 * show, and boolean switches control aggregation, which cable kinds appear and grouping of
 * regions.
 */
using Prisarix.ObjectLib.WireCommon.Db;
using DbWireCanals = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.Electrica.Reports;

public interface IElCableRegisterReport
{
	DbWireCanals.ScsCanalTypeFlaggedEnum ShowCableSupports    { get; }
	bool                                 AggregateSameCabelSupports { get; }
	bool                                 ShowSupplyAndPowerCables { get; }
	bool                                 ShowControCables { get; }
	bool                                 ShowGroupCables { get; }
	bool                                 GroupAllRegions { get; }
}
