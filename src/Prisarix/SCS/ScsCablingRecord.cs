/*
 * Builds a cable-log list from trace segments. Each segment with positive length whose canal is an
 * ScsCanal is classified by the type of its Db object (cable canal, tube or gutter mounting
 * system), or falls back to a NONE record, and its length is appended to the result. Consecutive
 * segments with the same canal type and database id are merged by summing lengths, so records
 * follow run order rather than being grouped globally. Example: CC id 5 (2.0), CC id 5 (3.0), TB
 * id 7 (1.0), CC id 5 (4.0) give three records: CC 5 = 5.0, TB 7 = 1.0, CC 5 = 4.0.
 */
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.Db;
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;

namespace Prisarix.SCS
{
    /// <summary>
    /// Запись кабельного журнала.
    /// </summary>
    public sealed class ScsCablingRecord
    {
        /// <summary>
        /// Ид. в БД
        /// </summary>
        public int DbId { get; set; }

        /// <summary>
        /// Имя канала
        /// </summary>
        public string CableName { get; set; }

        /// <summary>
        /// Длина, умноженная на кол-во кабелей.
        /// </summary>
        public double Length { get; set; }
        
        /// <summary>
        /// Тип канала
        /// </summary>
        public CanalTypeEnum CanalType { get; set; }

        /// <summary>
        /// Kind of canal a record's length belongs to; NONE marks ScsCanal segments whose Db
        /// matches none of the three mounting systems.
        /// </summary>
        public enum CanalTypeEnum
        {
            NONE,
            CC,
            TB,
            Gutter
        };
    }

    public static class ScsCablingRecordCreator
    {
        /// <summary>
        ///         Сбор данных
        /// </summary>
        [NotNull]
        public static List<ScsCablingRecord> CollectSegmentData([NotNull] IReadOnlyList<ITraceSegment> segments)
        {
            var res = new System.Collections.Generic.List<ScsCablingRecord>();
            foreach (ITraceSegment segment in segments)
            {
                // Zero or negative lengths are skipped, so they neither create a record nor split
                // a run of merged segments.
                if(segment.Length <= 0.0)
                    continue;
                // Segments whose canal is not an ScsCanal are dropped entirely, while an ScsCanal
                // with an unrecognized Db still counts under NONE.
                var scsCanal = segment.Canal as ScsCanal;
                if (scsCanal == null)
                {
                    continue;
                }
                // Each Add method returns true once it has taken the segment, so at most one
                // record update happens per segment, and AddCanal runs only when none matched.
                if (AddCcCanal(segment, scsCanal, res))
                    continue;
                if (AddTubeCanal(segment, scsCanal, res))
                    continue;
                if (AddGutterCanal(segment, scsCanal, res))
                    continue;

                AddCanal(segment, res);
            }

            return res;
        }

        private static void AddCanal(ITraceSegment traceSegment, IList<ScsCablingRecord> res)
        {
            // The fallback uses name "-" and id 0, so adjacent unrecognized segments merge into
            // one NONE record.
            AddByCanalName(res,traceSegment.Length,"-", ScsCablingRecord.CanalTypeEnum.NONE,0);
        }

        /// <summary>
        ///  Подсчет для лотков
        /// </summary>
        private static bool AddGutterCanal(ITraceSegment traceSegment, ScsCanal canal, IList<ScsCablingRecord> res)
        {
            var canalObj = canal.Db as DbGcMountSystem;
            if (canalObj == null)
            {
                return false;
            }
            int id;
            // Name and id come only from the first entry of the system's Gutters list.
            string gutterName = GetGutterName(canalObj, out id);
            AddByCanalName(res, traceSegment.Length, gutterName, ScsCablingRecord.CanalTypeEnum.Gutter, id);
            return true;
        }

        private static string GetGutterName(DbGcMountSystem gutterSystem, out int id)
        {
            string gutterName = "-";
            id = 0;
            var list = gutterSystem.Gutters;
            // An empty list or a missing first gutter yields "-" with id 0.
            if (list.Count == 0 || list[0].Gutter == null)
            {
                return gutterName;
            }
            id = list[0].Gutter.DbId;
            // A non-positive id keeps the name "-" but is still returned, so the record's DbId can
            // be zero or negative.
            if (id <= 0)
            {
                return gutterName;
            }
            return list[0].Gutter.DbName;
        }

        private static bool AddTubeCanal(ITraceSegment traceSegment, ScsCanal canal, List<ScsCablingRecord> res)
        {
            var canalObj = canal.Db as DbTbMountSystem;
            if (canalObj == null)
            {
                return false;
            }
            var canalName = "-";
            var Id = 0;
            // Without a TubeCanal the record gets "-" and id 0, so such segments merge only with
            // adjacent TB records that also have id 0.
            if (canalObj.TubeCanal != null)
            {
                canalName = canalObj.TubeCanal.DbName;
                Id = canalObj.TubeCanal.DbId;
            }
            AddByCanalName(res, traceSegment.Length, canalName, ScsCablingRecord.CanalTypeEnum.TB, Id);
            return true;
        }

        /// <summary>
        /// Подсчет для кабельных каналов.
        /// </summary>
        private static bool AddCcCanal(ITraceSegment traceSegment, ScsCanal canal, List<ScsCablingRecord> res)
        {
            var canalObj = canal.Db as DbCcMountSystem;
            if (canalObj == null)
            {
                return false;
            }
            var canalName = "-";
            var Id = 0;
            if (canalObj.CableCanal != null)
            {
                Id = canalObj.CableCanal.DbId;
                canalName = canalObj.CableCanal.DbName;
            }
            AddByCanalName(res, traceSegment.Length, canalName, ScsCablingRecord.CanalTypeEnum.CC, Id);
            return true;
        }

        private static void AddByCanalName([NotNull] ICollection<ScsCablingRecord> list, double length,
                                           [NotNull] string canalName, ScsCablingRecord.CanalTypeEnum canalType, int id)
        {
            // Only the last record is compared, so merging happens only between adjacent matching
            // segments.
            ScsCablingRecord lastRecord = list.LastOrDefault();

            if (lastRecord == null)
            {
                AddNewItem(list, id, canalName, length, canalType);
                return;
            }
            // The name is not compared; records equal in type and id merge even when names differ,
            // keeping the first name.
            if (lastRecord.CanalType == canalType && lastRecord.DbId == id)
            {
                // The existing record object is updated in place.
                lastRecord.Length += length;
                return;
            }
            AddNewItem(list, id, canalName, length, canalType);
        }

        private static void AddNewItem(ICollection<ScsCablingRecord> list, int id, string canalName, double length, ScsCablingRecord.CanalTypeEnum canalType)
        {
            var res = new ScsCablingRecord();
            res.DbId = id;
            res.CableName = canalName;
            res.Length = length;
            res.CanalType = canalType;
            list.Add(res);
        }
    }
}
