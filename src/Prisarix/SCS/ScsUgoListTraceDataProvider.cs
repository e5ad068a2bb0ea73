/*
 * Supplies rows of the symbol legend report for one device id. From the given objects it keeps
 * ScsTrace instances and sorts their canals into cable, gutter and tube lists. Each list is
 * reduced to the first canal per database id, and one row per distinct id is emitted: cable canals
 * first, then gutters, then tubes. A row's description is the database name followed by the
 * database description, joined with ", " when both are non-blank. Example: name "CC 20x10" and
 * description "white" give "CC 20x10, white", and a blank name with description "white" gives just
 * "white".
 */
using Prisarix.Acad;
using Prisarix.CAE.Report.UgoList;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using System.Collections.Generic;

namespace Prisarix.SCS
{
    public sealed class ScsUgoListTraceDataProvider : IUgoListCustomDataProvider
    {
        IEnumerable<UgoDataRow> IUgoListCustomDataProvider.GetRecordsData(IList<IAcadObject> list)
        {
            var generatedData = new System.Collections.Generic.List<UgoDataRow>();

            var gutters = new System.Collections.Generic.List<ScsGutterCanal>();
            var cables = new System.Collections.Generic.List<ScsCabelCanal>();
            var tubes = new System.Collections.Generic.List<ScsTubeCanal>();

            foreach (IAcadObject obj in list)
            {
                var trace = obj as ScsTrace;
                if (trace == null)
                    continue;

                // A canal of none of the three types adds nothing.
                var itraceSegment = trace.Canal;

                var cableCanal = itraceSegment as ScsCabelCanal;
                if (cableCanal != null)
                {
                    cables.Add(cableCanal);
                }

                var gutterCanal = itraceSegment as ScsGutterCanal;
                if (gutterCanal != null)
                {
                    gutters.Add(gutterCanal);
                }

                var tubeCanal = itraceSegment as ScsTubeCanal;
                if (tubeCanal != null)
                {
                    tubes.Add(tubeCanal);
                }
            }

            var cableCanalDic = CreateDic(cables);
            var gutterCanalDic = CreateDic(gutters);
            var tubeCanalDic = CreateDic(tubes);

            ProcessCanal(cableCanalDic, generatedData);
            ProcessCanal(gutterCanalDic, generatedData);
            ProcessCanal(tubeCanalDic, generatedData);

            return generatedData;
        }

        private void ProcessCanal<T>(Dictionary<int, T> cableCanalDic, List<UgoDataRow> res)
            where T : ScsCanal
        {
            foreach (var obj in cableCanalDic)
            {
                T canal = obj.Value;
                Guard.ThrowIf.Variable.IsNull(canal, "canal");

                var row = new UgoDataRow
                {
                    UgoObject = canal.ParentObject,
                    IsTrace = true,
                    CustomProvider = this
                };

                // A canal without a Db object throws instead of producing a row.
                Guard.ThrowIf.Variable.IsNull(canal.Db, "Db");
                row.Description = canal.Db.DbName;
                string dbDescription = canal.Db.DbDescription;
                if (!string.IsNullOrWhiteSpace(dbDescription))
                {
                    // The separator is added only when a name is already present, so a blank name
                    // never leaves a leading ", ".
                    if (!string.IsNullOrWhiteSpace(row.Description))
                    {
                        row.Description += ", ";
                    }
                    row.Description += dbDescription;
                }

                res.Add(row);
            }
        }

        private Dictionary<int, T> CreateDic<T>(List<T> cableCanal) where T : ScsCanal
        {
            var cableCanalDic = new Dictionary<int, T>();
            foreach (var obj in cableCanal)
            {
                // For duplicate ids the first canal in input order wins, so its ParentObject
                // becomes the row's UgoObject.
                if (!cableCanalDic.ContainsKey(obj.DbId))
                {
                    cableCanalDic.Add(obj.DbId, obj);
                }
            }

            return cableCanalDic;
        }

        bool IUgoListCustomDataProvider.Supports(int deviceId)
        {
            // Only requests for device id 2001 are answered by this provider.
            return deviceId == 2001;
        }
    }
}
