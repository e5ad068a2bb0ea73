/*
 * Holds the results of a fire-proof canal collection in two parts: plain specification objects
 * appended directly, and per fire-proof system records kept in OpsFireProofSystemRecords. The Fp
 * mount builders reach the records through GetOrAddFireProofDataObject. AppendDbObjects feeds the
 * plain set. ResultData merges both parts into a new set each time it is read.
 */
using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;
using Prisarix.ObjectLib.WireCommon.Canals.Canal;
using Prisarix.ObjectLib.WireCommon.Canals.CableCanal;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.SCS;

namespace Prisarix.OPS.AddIn.Reports.Specification
{
    /// <summary>
    /// Контейнер данных для спецификации с функциониалом коллекции элементов кабелей огнестойких систем.
    /// </summary>
    public sealed class OpsFireProofCanalCollectorContainer : ISpecFireProofCanalCollectorContainer
    {
        public OpsFireProofCanalCollectorContainer(double roundPrecision)
        {
            // The precision is only forwarded to the records, which use it for their data objects.
            _records = new OpsFireProofSystemRecords(roundPrecision);
        }

        /// <inheritdoc />
        public FireProofSystemSpecificationDataObject GetFireProofDataObject(FireProofCableSystem fireProofCableSystem,
            DbScsCanal canal)
        {
            return _records.GetFireProofSystemSpecificationDataObject(fireProofCableSystem, canal);
        }

        public FireProofSystemSpecificationDataObject GetOrAddFireProofDataObject(
            FireProofCableSystem fireProofCableSystem,
            DbScsCanal dbCanal)
        {
            return _records.GetOrAddFireProofSystemSpecificationDataObject(fireProofCableSystem, dbCanal);
        }

        /// <inheritdoc />
        public void AppendDbObjects(IEnumerable<IDbSpecificationObject> dbSpecificationObjects)
        {
            // UnionWith keeps set semantics, so appending an object equal to one already held does
            // not duplicate it.
            _resultData.UnionWith(dbSpecificationObjects);
        }

        /// <summary>
        /// Все результирующие объекты.
        /// </summary>
        public HashSet<IDbSpecificationObject> ResultData
        {
            get
            {
                // A fresh set is built on each read, so callers can change it without touching the
                // container; objects found in both parts appear once.
                var result = new HashSet<IDbSpecificationObject>();
                result.UnionWith(_resultData);
                result.UnionWith(_records.GetFireProofDataObjects());
                return result;
            }
        }

        private readonly OpsFireProofSystemRecords _records;
        private readonly HashSet<IDbSpecificationObject> _resultData = new HashSet<IDbSpecificationObject>();
    }
}
