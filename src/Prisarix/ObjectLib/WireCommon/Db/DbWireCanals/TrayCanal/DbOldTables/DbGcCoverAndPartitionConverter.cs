/*
 * Converts an old table of gutter supplement records into the newer tables, then empties it. Each
 * supplement's ConvertToNewUnit result is routed by its runtime type to the typed source for
 * DbScsGcCoverUnit, DbScsGutterCover or DbScsGutterPartition, where it is saved as a new record.
 * Each target source is looked up at most once per call, and only when a matching unit appears. A
 * result matching none of the three types is not saved anywhere, yet its source record is still
 * removed by the final clear.
 */
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Data.Localization;
using Prisarix.Graphic.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables {
    public sealed class DbGcCoverAndPartitionConverter :IDbConverter{
        public void Convert(IDataTypedSource dataTypedSource) {
            IDataTypedSource dsSegment=null;
            IDataTypedSource dsPartition = null;
            IDataTypedSource dsCoverUnit = null;
            foreach (IDataObject dataObject in dataTypedSource.DataObjects) {
               // Records whose wrapped object is not a DbScsGutterSupplement are skipped, but they
               // are still lost when the table is cleared below.
               if( ((IItemObject)dataObject).Object is DbScsGutterSupplement gutterSupplement) 
               { 
                   object unit=gutterSupplement.ConvertToNewUnit();
                   if (unit is DbScsGcCoverUnit) {
                       // The target source is fetched from the shared data source on first need
                       // and reused for later units of the same type.
                       if (dsCoverUnit == null)
                           dsCoverUnit = dataTypedSource.DataSource.DataTypedSources[typeof(DbScsGcCoverUnit)];
                       ((IItemObject)dsCoverUnit.AddNewDataObject()).SaveObject(unit);
                   }
                    if (unit is DbScsGutterCover) {
                        if (dsSegment == null)
                            dsSegment = dataTypedSource.DataSource.DataTypedSources[typeof(DbScsGutterCover)];
                        ((IItemObject)dsSegment.AddNewDataObject()).SaveObject(unit);
                    }
                    if (unit is DbScsGutterPartition) {
                        if (dsPartition == null)
                            dsPartition = dataTypedSource.DataSource.DataTypedSources[typeof(DbScsGutterPartition)];
                        ((IItemObject)dsPartition.AddNewDataObject()).SaveObject(unit);
                    }
                }
            }
            // Clearing runs only after the loop, because it empties the collection being
            // enumerated; the old table ends with no records.
            dataTypedSource.Clear();
        }

        /// <summary>
        /// Priority reported to the converter pipeline; this converter reports 0.
        /// </summary>
        public int PriorityLevel => 0;
    }
}
