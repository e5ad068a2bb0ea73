/*
 * Keeps an in-memory registry of data layouts keyed by data name, each stored as a DsFields built
 * from a field list and a version number. A name can be registered once, so the first registration
 * of a name is the one kept. Lookups of an unknown name return null, false, or a version of 1.
 */
using System.Collections.Generic;
using Cad.Impl.DataContainers;
using Prisarix.Acad;
using Prisarix.Utils;

#pragma warning disable 1591
namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    [Component]
    public sealed class DataFieldRegisterService : IMngDataFieldRegisterService
    {

        private readonly Dictionary<string, DsFields> _dataDictionary = new Dictionary<string, DsFields>();

        public IEnumerable<DsFields> GetRegisteredDsFields()
        {
            return _dataDictionary.Values;
        }

        public ErrCode RegisterData(string dataName, DF_INFO[] fields, int version)
        {
            // A duplicate name is rejected and the stored entry stays as it was; the caller gets
            // DATA_FIELD_NAME_DUPLICATION.
            if (_dataDictionary.ContainsKey(dataName))
            {
                return ErrCode.DATA_FIELD_NAME_DUPLICATION;
            }
            
            var dk = new DsFields(dataName, version, fields);
            _dataDictionary.Add(dataName, dk);
            
            return ErrCode.OK;
        }

        public DsFields GetDsFields(string dataName)
        {
            return _dataDictionary.GetValueOrDefault(dataName);
        }

        public int GetDataVersionId(string dataName)
        {
            if (!_dataDictionary.TryGetValue(dataName, out var dsFields))
            {
                // An unregistered name reports version 1 instead of failing.
                return 1;
            }
            return dsFields.VersionId;
        }

        public bool IsDataName(string dataName)
        {
            return _dataDictionary.ContainsKey(dataName);
        }
    }
}
