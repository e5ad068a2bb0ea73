/*
 * Groups nested DsData records under field names, in insertion order, with any number of records
 * per name. Records that come from AddDsData share the collection's CAD object and dependencies,
 * and every structural change asks that object to assert write access. The collection keeps no
 * modified flag of its own: modification state, ReleaseModify, reference gathering and reference
 * clearing are all handed to each contained record in turn, and those records carry on into their
 * own collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;
using Prisarix.Cad.DataContainers;
using Prisarix.Extensions;
using JetBrains.Annotations;


namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct
{
    public sealed class DsDataCollection : IDsDataCollection
    {
        private readonly ICadCliObject _cliCadObject;
        private readonly IDsDataDependencies _dataDependencies;
        /// <summary>
        /// Maps each field name to its records in the order they were added. A name present in the
        /// map always has at least one record, because lists are created together with their first
        /// record.
        /// </summary>
        private readonly Dictionary<string, List<IDsData>> _dsDataDictionary = new();

        public DsDataCollection(ICadCliObject cliCadObject, IDsDataDependencies dataDependencies)
        {
            _cliCadObject = cliCadObject;
            _dataDependencies = dataDependencies;
        }

        public void CopyStruct([NotNull] IDsDataCollection srcDataCollection, bool isDeepClone)
        {
            // Clear runs first, so the target ends up with exactly the source's names and records,
            // with nothing left over from before.
            Clear();
            foreach (var fieldName in srcDataCollection.FieldNames)
            {
                foreach (var srcDs in srcDataCollection.GetDsData(fieldName) ?? new List<IDsData>())
                {
                    // The new record is first initialized from the source's name with version -1.
                    // DsData.CopyStruct then re-initializes it with the source's own version
                    // before copying values.
                    var tgtDs = AddDsData(fieldName, srcDs.DataName);
                    tgtDs?.CopyStruct(srcDs, isDeepClone);
                }
            }
        }

        /// <summary>
        /// With an empty dataName the record stays uninitialized; the serializer relies on this so
        /// that DataIn can initialize it from the stream. The result of InitDsData is not checked,
        /// so the record is added even when no schema is found.
        /// </summary>
        public IDsData AddDsData([NotNull] string fieldName, string dataName)
        {
            var dsNew = new DsData(_cliCadObject, _dataDependencies);
            if (!string.IsNullOrEmpty(dataName))
            {
                dsNew.InitDsData(dataName, -1);
            }
            AddDsData(fieldName, dsNew);
            return dsNew;
        }

        public void AddDsData(string fieldName, IDsData data)
        {
            Modify();
            if (!_dsDataDictionary.ContainsKey(fieldName))
            {
                _dsDataDictionary.Add(fieldName, new List<IDsData>{data});
            }
            else
            {
                _dsDataDictionary[fieldName].Add(data);
            }
        }

        /// <summary>
        /// Removes every record stored under that name; an unknown name asserts nothing.
        /// </summary>
        public void RemDsData(string fieldName)
        {
            if (_dsDataDictionary.ContainsKey(fieldName))
            {
                Modify();
                _dsDataDictionary.Remove(fieldName);
            }
        }

        [CanBeNull]
        public IReadOnlyList<IDsData> GetDsData(string fieldName)
        {
            // Returns null, not an empty list, for an unknown name.
            return _dsDataDictionary.GetValueOrDefault(fieldName);
        }

        [CanBeNull]
        public IDsData GetDsDataFirst(string fieldName)
        {
            if (!_dsDataDictionary.ContainsKey(fieldName)) return null;
            var list = _dsDataDictionary[fieldName];
            if (list.Count == 0) return null;
            return list[0];
        }

        public void Clear()
        {
            // An empty collection returns early, so clearing it needs no write access.
            if (_dsDataDictionary.IsEmpty()) return;
            Modify();
            _dsDataDictionary.Clear();
        }

        /// <summary>
        /// Total number of records across all names; the serializer writes this number before the
        /// records.
        /// </summary>
        public int Count
        {
            get
            {
                var size = 0;
                _dsDataDictionary.Values.ForEach(arr => size += arr.Count);
                return size;
            }
        }

        /// <summary>
        /// A live view of the map's keys, so it changes with later adds and removes.
        /// </summary>
        public IReadOnlyCollection<string> FieldNames => _dsDataDictionary.Keys;

        public void ReleaseModify()
        {
            _dsDataDictionary.Values.ForEach(dsList => dsList.ForEach(dsData => dsData.ReleaseModify()));
        }

        public bool IsModified()
        {
            foreach (var dsData in Data)
            {
                if (dsData.IsModified())
                {
                    return true;
                }
            }
            return false;
        }

        private void Modify()
        {
            _cliCadObject?.AssertWrite();
        }

        public IReadOnlyList<ObjectId> GetHardSubDataIds()
        {
            var res = new List<ObjectId>();
            foreach (var data in Data)
            {
                res.AddRange(data.GetHardSubDataIds());
            }
            return res;
        }

        public IReadOnlyList<ReferenceId> GetReferenceIds(bool isRecursive)
        {
            var res = new List<ReferenceId>();
            foreach (var data in Data)
            {
                res.AddRange(data.GetReferenceIds(isRecursive));
            }
            return res;
        }

        public void ClearObjectReferences([NotNull] IReadOnlyList<ObjectId> translationIds)
        {
            foreach (var data in Data)
            {
                data.ClearObjectReferences(translationIds);
            }
        }

        /// <summary>
        /// Flattens every list in key order, then in insertion order within each list.
        /// </summary>
        private IEnumerable<IDsData> Data => _dsDataDictionary.Values.SelectMany(x => x);
    }
}
