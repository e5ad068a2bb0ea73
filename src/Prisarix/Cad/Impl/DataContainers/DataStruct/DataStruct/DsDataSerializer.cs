/*
 * Writes and reads DsData records through a data filer in a fixed order: serializer version,
 * schema version, data name, field values, far references, parent handle, change counter, then the
 * nested collection, each nested record in the same layout. Reading goes through the same steps
 * and branches on the stored serializer version, so streams written by earlier layouts still load.
 * When the stored schema version differs from the one the record was initialized with, values are
 * read into a temporary record and moved across by field name.
 */
using System;
using Cad.Impl.DataContainers;
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;
using Prisarix.Cad.DataContainers;
using Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;
using JetBrains.Annotations;
using Prisarix.Utils;
using Prisarix.Common.Guard;
using Prisarix.Cad.Impl.DataContainers.DataSerializer;
using Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames;


namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct
{
    [Component]
    public sealed class DsDataSerializer : DataSerializer<DsData>, IDsDataSerializer
    {
        private readonly IOldVersionNameCnvrService _oldVersionNameCnvr;
        private readonly IDsDataDependencies _dsDataDependencies;
        /// <summary>
        /// Always written first by DataOut; LoadFieldValues branches on it, so a new layout needs a
        /// higher number and a matching read branch.
        /// </summary>
        private const int DataStructSerializerVersion = 5;
        public DsDataSerializer([NotNull] IOldVersionNameCnvrService oldVersionNameCnvr, [NotNull] IDsDataDependencies dsDataDependencies)
        {
            ThrowIf.Argument.IsNull(oldVersionNameCnvr, nameof(oldVersionNameCnvr));
            ThrowIf.Argument.IsNull(dsDataDependencies, nameof(dsDataDependencies));
            _oldVersionNameCnvr = oldVersionNameCnvr;
            _dsDataDependencies = dsDataDependencies;
        }

        public override ErrCode DataIn(IDataObjectFiler filer, DsData data, int versionId)
        {
            // Streams whose outer versionId is 0 carry no serializer version and are read as
            // layout 1.
            var serializerVersion = 1;
            if (versionId > 0)
            {
                serializerVersion = filer.ReadInt();
            }
            var verId = filer.ReadInt();
            var name = filer.ReadStr();
            if (versionId < 2)
            {
                // Names from streams with an outer versionId below 2 are mapped to current names
                // before any schema lookup.
                name = _oldVersionNameCnvr.GetNewVersion(name);
            }
            if (string.IsNullOrEmpty(name))
            {
                // An empty name ends the record, matching DataOut, which writes only the header
                // for an uninitialized record.
                return filer.FilerStatus();
            }

            // An uninitialized record is first tried with version -1 and then with the stored
            // version; an already initialized record keeps its schema.
            if (!data.IsInitialized && !data.InitDsData(name, -1) && !data.InitDsData(name, verId))
            {
                return ErrCode.DF_FAIL;
            }

            if (verId != data.VersionId)
            {
                // The temporary record has no CAD object, so loading into it asserts no write
                // access. Its schema matches the stored version, so the stored values line up by
                // index before ConvertFrom moves them by name.
                var tmpData = new DsData(null, _dsDataDependencies);
                if (!tmpData.InitDsData(name, verId))
                {
                    throw new Exception(
                        $"Data struct conversion error - Name: {name}\n" +
                        $"Project {name} version: {verId}\n" +
                        $"Product {name} version: {data.VersionId}");
                }
                LoadFieldValues(filer, tmpData, serializerVersion);
                data.ConvertFrom(tmpData);
            }
            else
            {
                LoadFieldValues(filer, data, serializerVersion);
            }

            // The outer versionId, not the serializer version, is passed down, so nested records
            // follow the same header rules.
            LoadDataCollection(filer, data.DataCollection, versionId);

            return filer.FilerStatus();
        }

        public override ErrCode DataOut(IDataObjectFiler filer, DsData data)
        {
            filer.WriteInt(DataStructSerializerVersion);
            filer.WriteInt(data.VersionId);
            filer.WriteStr(data.DataName);
            if (string.IsNullOrEmpty(data.DataName))
            {
                return filer.FilerStatus();
            }

            if (!data.IsInitialized)
            {
                throw new Exception("DsData = " + data.DataName + " not initialized on dataOut");
            }

            SaveFieldValues(filer, data);
            SaveDataCollection(filer, data.DataCollection);

            return filer.FilerStatus();
        }

        public void SaveDataCollection(IDataObjectFiler filer, IDsDataCollection dataCollection)
        {
            // dsCount is written before the loop and counted down once per record written; any
            // remainder shows that the map did not match Count.
            var dsCount = dataCollection.Count;
            filer.WriteInt(dsCount);
            foreach (var fieldName in dataCollection.FieldNames)
            {
                var dsArray = dataCollection.GetDsData(fieldName);
                if (dsArray == null)
                {
                    throw new NullReferenceException("Invalid DsData");
                }
                foreach (var subData in dsArray)
                {
                    filer.WriteStr(fieldName);
                    // Every record is preceded by its field name and a -1 placeholder, which
                    // LoadDataCollection reads and discards.
                    filer.WriteInt(-1); //Oldversion fieldID
                    if (subData == null)
                    {
                        throw new NullReferenceException("null sub data in dsData");
                    }
                    DataOut(filer, subData);
                    dsCount--;
                }
            }
            if (dsCount != 0)
            {
                throw new IndexOutOfRangeException("Saved sub data collection differs from actual count");
            }
        }

        public void LoadDataCollection(IDataObjectFiler filer, IDsDataCollection dataCollection, int versionId)
        {
            dataCollection.Clear();
            var dsCount = filer.ReadInt();
            for (var i = 0; i < dsCount; i++)
            {
                var fieldName = filer.ReadStr();
                filer.ReadInt(); //Oldversion fieldID
                // Each record is added uninitialized under its field name; DataIn then initializes
                // it from the name stored in the stream.
                var dsNew = dataCollection.AddDsData(fieldName, string.Empty);
                if (dsNew == null)
                {
                    throw new Exception("dataCollection.AddDsData(fieldName, string.Empty) return null");
                }
                DataIn(filer, dsNew, versionId);
            }
        }

        private void LoadFieldValues(IDataObjectFiler filer, IDsData data, int srlVersion)
        {
            var count = filer.ReadInt();
            // The stream may hold fewer values than the schema has fields; the remaining fields
            // keep their freshly created values. More values than fields is rejected.
            if (count < 0 || count > data.Fields.Fields.Count)
            {
                throw new Exception($"Data struct {data.DataName} has invalid field count: {count}");
            }
            for (var i = 0; i < count; i++)
            {
                data.GetValue(i).LoadValue(filer);
            }
            if (srlVersion > 1)
            {
                count = filer.ReadInt();
                data.FarRefList.Clear();
                for (int i = 0; i < count; i++)
                {
                    var refInfo = new DsFarReference
                    {
                        RefId = filer.ReadGlobalId()
                    };
                    // Layouts 2 to 4 stored the far id as a single global id. Layout 5 stores a
                    // handle plus a paperId written as a long, which is read back into an int.
                    if (srlVersion <= 4)
                    {
                        var tagFarId = filer.ReadGlobalId();
                        var tagFarRefId = new ReferenceId
                        {
                            AcId = tagFarId
                        };
                        refInfo.FarId = tagFarRefId;
                    }
                    else
                    {
                        var handle = filer.ReadHandle();
                        var paperId = (int)filer.ReadLong();
                        refInfo.FarId = new ReferenceId(handle, paperId);
                    }
                    data.FarRefList.Add(refInfo);
                }
            }
            if (srlVersion > 2)
            {
                // Layout 3 and above store the parent. Setting ParentId can call Modify, which
                // increments the counter, but in layout 4 and above that counter is then
                // overwritten by the stored value.
                data.ParentId = filer.ReadHandle();
            }
            if (srlVersion > 3)
            {
                //56988 - Restore global unic counter for objects, thar reference to current obj in other psp
                data.UnicDataId = filer.ReadInt();
            }
            // Layouts up to 4 convert their references after loading. For layout 5 the order is:
            // values, far references, parent, counter, and no conversion.
            if (srlVersion <= 4)
            {
                data.ConvertReferenceIds();
            }
        }

        private void SaveFieldValues(IDataObjectFiler filer, IDsData data)
        {
            // Every schema field is written in index order, so a later read with the same schema
            // takes the equal-version path in DataIn.
            filer.WriteInt(data.Fields.Fields.Count);
            for (var i = 0; i < data.Fields.Fields.Count; i++)
            {
                data.GetValue(i).SaveValue(filer);
            }

            var refIds = data.FarRefList;
            filer.WriteInt(refIds.Count);
            foreach (var refInfo in refIds)
            {
                filer.WriteGlobalId(refInfo.RefId);
                filer.WriteHandle(refInfo.FarId.AcId.handle);
                // The paperId is written as a long; LoadFieldValues casts it back to int.
                filer.WriteLong(refInfo.FarId.AcId.paperId);
            }
            filer.WriteHandle(data.ParentId);
            filer.WriteInt(data.UnicDataId);
        }
    }
}
