/*
 * Holds one structured data record for a CAD object: a field schema resolved by name and version,
 * one value per field, a list of far references, a parent handle and a nested collection of
 * sub-records. InitDsData must run before the field accessors work, because it loads the schema
 * and builds the value list in field order. Every change goes through Modify, which increments
 * UnicDataId, raises ModifyFlag and asks the owning CAD object to assert write access. Copy,
 * conversion, reference gathering and reference clearing all handle this record's own values first
 * and then pass down into DataCollection, so they reach every nested record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Cad.Impl.DataContainers;
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;
using Prisarix.Cad.DataContainers;
using Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;
using Prisarix.Extensions;
using JetBrains.Annotations;
using Prisarix.Common.Guard;


namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct
{
    public sealed class DsData : IDsData
    {
        /// <summary>
        /// Shared services: the schema resolver, the value factory, the deep-clone factory and the
        /// far-link service.
        /// </summary>
        private readonly IDsDataDependencies _dsDependencies;
        public ICadCliObject CadObj { get; }
        public List<IDsValue> Values { get; } = new List<IDsValue>();

        public List<DsFarReference> FarRefList { get; } = new List<DsFarReference>();
        private HandleId _parentId;

        /// <summary>
        /// cadObj may be null, as for the temporary records the serializer builds; Modify then
        /// skips the write assertion. When no collection is passed, a new one is bound to the same
        /// CAD object so that nested changes assert write on the same owner.
        /// </summary>
        public DsData(ICadCliObject cadObj, IDsDataDependencies dsDependencies, IDsDataCollection dsDataCollection = null)
        {
            ThrowIf.Argument.IsNull(dsDependencies, nameof(dsDependencies));

            CadObj = cadObj;
            _dsDependencies = dsDependencies;
            DataCollection = dsDataCollection ?? new DsDataCollection(cadObj, dsDependencies);
        }

        /// <summary>
        /// GcHandle must already hold an allocated handle, or GCHandle.ToIntPtr throws.
        /// </summary>
        public IntPtr ToIntPtr => GCHandle.ToIntPtr(GcHandle);

        public GCHandle GcHandle { get; set; }

        /// <summary>
        /// Returns false and leaves Fields null when the resolver knows no schema for this name and
        /// version. On success any earlier values are thrown away and rebuilt as fresh values for
        /// the new schema.
        /// </summary>
        public bool InitDsData([NotNull] string dataName, int versionId)
        {
            Fields = _dsDependencies.DsResolver.GetDsFields(dataName, versionId);
            if (Fields == null)
            {
                return false;
            }
            InitializeFields();
            return true;
        }

        /// <summary>
        /// Values[i] always matches Fields.Fields[i], which every index-based accessor and the
        /// serializer rely on. Each value's concrete class comes from the factory according to the
        /// field type.
        /// </summary>
        private void InitializeFields()
        {
            Values.Clear();
            Values.Capacity = Fields.Fields.Count;
            Fields.Fields.ForEach(field =>
            {
                Values.Add(_dsDependencies.DsFieldsFactory.CreateValue(field.Type));
            });
        }

        public DsFields Fields { get; private set; }
        public IDsDataCollection DataCollection { get; }

        public HandleId ParentId
        {
            get => _parentId;
            set
            {
                // Setting the same handle again does nothing, so it does not mark the record
                // modified.
                if (_parentId != value)
                {
                    Modify();
                    _parentId = value;
                }
            }
        }

        public bool IsInitialized => Fields != null;
        public string DataName => IsInitialized ? Fields.DataName : string.Empty;
        /// <summary>
        /// An uninitialized record reports version 1, and DataName is an empty string; the
        /// serializer then writes only the header.
        /// </summary>
        public int VersionId => Fields?.VersionId ?? 1;

        #region DataStruct params

        public int UnicDataId { get; set; }
        public bool ModifyFlag { get; set; }

        #endregion

        public void ReleaseModify()
        {
            // Clears this record's flag and the flags of every nested record. UnicDataId stays as
            // it is.
            ModifyFlag = false;
            DataCollection.ReleaseModify();
        }

        /// <summary>
        /// True when this record or any record nested at any depth has been changed since the last
        /// ReleaseModify.
        /// </summary>
        public bool IsModified()
        {
            if (ModifyFlag)
            {
                return true;
            }

            return DataCollection.IsModified();
        }

        public void Modify()
        {
            // Each change raises the counter by one, so the counter records how often the record
            // changed, not only whether it did.
            UnicDataId++;
            ModifyFlag = true;

            //69292 Fix:. WriteEnabled  - is not valid for DsData, only for owner cad object.
            CadObj?.AssertWrite();
        }

        [CanBeNull]
        public IDsValue GetValue([NotNull] string name)
        {
            // Linear search by field name, which needs an initialized schema. Returns null for an
            // unknown name, so GetValueT and SetValueT by name need a name that exists.
            var ind = Fields.Fields.FindIndex(f => f.Name == name);
            if (ind == -1) return null;
            return Values[ind];
        }

        public IDsValue GetValue(int index)
        {
            return Values[index];
        }

        public T GetValueT<T>(int index)
        {
            return ((IDsValue<T>)GetValue(index)).Value;
        }

        public T GetValueT<T>([NotNull] string name)
        {
            return ((IDsValue<T>)GetValue(name)).Value;
        }

        public List<T> GetArrayValueT<T>(int index)
        {
            return ((IDsArrayValue<T>)GetValue(index)).Value;
        }

        public void SetValueT<T>(int index, T val)
        {
            SetValueWithCheckOnModify((IDsValue<T>)GetValue(index), val);
        }

        public void SetValueT<T>(string name, T val)
        {
            SetValueWithCheckOnModify((IDsValue<T>)GetValue(name), val);
        }

        private void SetValueWithCheckOnModify<T>(IDsValue<T> valT, T val)
        {
            // An equal value returns early, so the flag and the counter only move on a real
            // change.
            if (valT.Value.Equals(val))
            {
                return;
            }
            Modify();
            valT.Value = val;
        }

        public void SetArrayValue<T>(int index, IList<T> val)
        {
            var arrVal = (IDsArrayValue<T>)GetValue(index);
            // A list whose elements are equal in the same order counts as unchanged. Otherwise the
            // contents are replaced in place, so the same list instance stays in the value.
            if (arrVal.Value.SequenceEqual(val))
            {
                return;
            }

            Modify();
            arrVal.Value.Clear();
            arrVal.Value.AddRange(val);
        }

        public void CopyStruct([NotNull] IDsData srcData, bool isDeepClone)
        {
            ThrowIf.Argument.IsNull(srcData, nameof(srcData));
            if (!srcData.IsInitialized)
            {
                throw new ArgumentException(nameof(srcData));
            }

            // Modify runs before re-initialization, so the write assertion happens before any
            // existing values are thrown away. The schema is then rebuilt from the source's name
            // and version, which makes the field indexes of source and target line up.
            Modify();
            if (!InitDsData(srcData.DataName, srcData.VersionId))
            {
                throw new Exception($"Can't initialize {srcData.DataName}-{srcData.VersionId} data");
            }

            for (var fieldId = 0; fieldId < Fields.Fields.Count; fieldId++)
            {
                if (!isDeepClone)
                {
                    Values[fieldId].SetValueFrom(srcData.GetValue(fieldId));
                    continue;
                }

                var type = Fields.Fields[fieldId].Type;
                // On a deep clone, every referenced ObjectId, alone or in an array, is replaced by
                // the id DsFactory returns from DeepCloneDs. Every other field type is copied the
                // same way as in a shallow copy.
                if (type == DF_Type.DF_OBJECTID)
                {
                    var srcId = ((IDsValue<ObjectId>)srcData.GetValue(fieldId)).Value;
                    var tgtId = _dsDependencies.DsFactory.DeepCloneDs(srcId);
                    ((IDsValue<ObjectId>)GetValue(fieldId)).Value = tgtId;
                }
                else if (type == DF_Type.DF_OBJECTID_ARRAY)
                {
                    var tgtArr = ((IDsArrayValue<ObjectId>)GetValue(fieldId)).Value;
                    var srcArr = ((IDsArrayValue<ObjectId>)srcData.GetValue(fieldId)).Value;
                    tgtArr.Clear();
                    // The array keeps its length after cloning: one cloned id for each source id,
                    // in the same order.
                    tgtArr.Capacity = srcArr.Count;
                    foreach (var srcId in srcArr)
                    {
                        var tgtId = _dsDependencies.DsFactory.DeepCloneDs(srcId);
                        tgtArr.Add(tgtId);
                    }
                }
                else
                {
                    Values[fieldId].SetValueFrom(srcData.GetValue(fieldId));
                }
            }

            // Nested records are copied last and use the same deep or shallow mode.
            DataCollection.CopyStruct(srcData.DataCollection, isDeepClone);
        }

        /// <summary>
        /// Copies values across schema versions by field name. A field the source lacks receives
        /// the schema default when one is defined and otherwise keeps its freshly created value.
        /// Far references, parent and counter are then taken from the source, and the counter is
        /// written after ParentId so that Modify's increment is overwritten.
        /// </summary>
        public void ConvertFrom(IDsData srcData)
        {
            foreach (var field in Fields.Fields)
            {
                var srcVal = srcData.GetValue(field.Name);
                if (srcVal != null)
                {
                    GetValue(field.Name).SetValueFrom(srcVal);
                    continue;
                }

                if (field.DefVal != null)
                {
                    GetValue(field.Name).SetValue(field.DefVal);
                }
            }
            FarRefList.Clear();
            FarRefList.AddRange(srcData.FarRefList);
            ParentId = srcData.ParentId;
            UnicDataId = srcData.UnicDataId;
        }

        public List<ObjectId> GetHardSubDataIds()
        {
            var hpList = new List<ObjectId>();
            // Collects the ids held by hard-pointer value types from this record and, through the
            // collection, from every nested record at any depth.
            Values.OfType<DsHpObjectIdValue>().ForEach(hpVal => hpList.Add(hpVal.Value));
            Values.OfType<DsHpObjectIdArrayValue>().ForEach(hpArrVal => hpList.AddRange(hpArrVal.Value));
            hpList.AddRange(DataCollection.GetHardSubDataIds());
            return hpList;
        }

        public List<ReferenceId> GetReferenceIds(bool isRecursive)
        {
            List<ReferenceId> refList = new();
            Values.OfType<DsReferenceIdValue>().ForEach(refVal => refList.Add(refVal.Value));
            Values.OfType<DsReferenceIdArrayValue>().ForEach(refArrVal => refList.AddRange(refArrVal.Value));
            // Without isRecursive, only this record's own reference fields are read.
            if (isRecursive)
            {
                refList.AddRange(DataCollection.GetReferenceIds(true));
            }
            return refList;
        }

        public GlobalId GetFarLink(GlobalId refId)
        {
            return _dsDependencies.DsFarLinkService.GetFarLink(refId, this);
        }

        public GlobalId GetRefObjectId(GlobalId farId)
        {
            return _dsDependencies.DsFarLinkService.GetRefObjectId(farId, this);
        }

        public void UpdateExistingFarLinks()
        {
            _dsDependencies.DsFarLinkService.UpdateExistingFarLinks(this);
        }

        public void ConvertReferenceIds()
        {
            _dsDependencies.DsFarLinkService.ConvertReferenceIds(this);
        }

        public void ClearObjectReferences(IReadOnlyList<ObjectId> translationIds)
        {
            // Marks the record modified even when no reference ends up cleared.
            Modify();
            // Picks the values to visit: every reference array, and every single reference that
            // either has a paperId other than -1 or whose ObjId is missing from translationIds.
            // With translationIds {A}, a reference (paperId -1, A) is skipped, while (paperId -1,
            // B) and (paperId 3, A) are cleared.
            var cnv = new Func<IDsValue, bool>(dsVal =>
            {
                if (dsVal is DsReferenceIdArrayValue)
                {
                    return true;
                }

                if (dsVal is not DsReferenceIdValue refVal)
                {
                    return false;
                }

                if (refVal.Value.AcId.paperId != -1)
                {
                    return true;
                }

                return !translationIds.Contains(refVal.Value.ObjId);
            });
            void ClearFunc(IDsValue dsVal)
            {
                if (dsVal is DsReferenceIdValue refVal)
                {
                    refVal.Value = default;
                    return;
                }

                if (dsVal is not DsReferenceIdArrayValue refArrVal)
                {
                    return;
                }

                // The array keeps its length: entries not kept by the same rule are reset to
                // default instead of being removed.
                for (var i = 0; i < refArrVal.Value.Count; i++)
                {
                    var refItem = refArrVal.Value[i];
                    if (refItem.AcId.paperId == -1 && translationIds.Contains(refItem.ObjId))
                    {
                        continue;
                    }

                    refArrVal.Value[i] = default;
                }
            }

            Values.Where(cnv).ForEach(ClearFunc);
            // Far references are dropped completely, and nested records go through the same
            // clearing.
            FarRefList.Clear();
            DataCollection.ClearObjectReferences(translationIds);
        }
    }
}
