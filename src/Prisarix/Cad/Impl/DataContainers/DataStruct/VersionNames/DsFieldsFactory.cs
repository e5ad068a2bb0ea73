/*
 * Maps each DF_Type to a descriptor that creates value objects for fields of that type. The table
 * is filled once in the constructor: scalar types get a default value and array types get none.
 * CreateValue looks up the descriptor and asks it for a value, so each call returns a separate
 * object.
 */
using System.Collections.Generic;
using Cad.Impl.DataContainers;
using Prisarix.Acad;
using Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;
using Prisarix.Utils;

#pragma warning disable 1591
namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    [Component]
    public sealed class DsFieldsFactory : IDsFieldsFactory
    {
        private readonly Dictionary<DF_Type, IDsFieldDescriptor> _fields = new Dictionary<DF_Type, IDsFieldDescriptor>();

        public DsFieldsFactory()
        {
            // The scalar defaults are -1 for integer and long, -999.99 for double, an empty
            // string, false, and the default struct value for the three id types.
            _fields.Add(DF_Type.DF_INTEGER, new DsFieldDescriptor<int, DsIntValue>(-1));
            _fields.Add(DF_Type.DF_INTEGER_ARRAY, new DsArrayFieldDescriptor<int, DsIntArrayValue>());
            _fields.Add(DF_Type.DF_DOUBLE, new DsFieldDescriptor<double, DsDoubleValue>(-999.99));
            _fields.Add(DF_Type.DF_DOUBLE_ARRAY, new DsArrayFieldDescriptor<double, DsDoubleArrayValue>());
            _fields.Add(DF_Type.DF_LONG, new DsFieldDescriptor<int, DsLongValue>(-1));
            _fields.Add(DF_Type.DF_STRING, new DsFieldDescriptor<string, DsStringValue>(string.Empty));
            _fields.Add(DF_Type.DF_STRING_ARRAY, new DsArrayFieldDescriptor<string, DsStringArrayValue>());
            _fields.Add(DF_Type.DF_GLOBAL_ID, new DsFieldDescriptor<GlobalId, DsGlobalIdValue>(default(GlobalId)));
            _fields.Add(DF_Type.DF_GLOBAL_ID_ARRAY, new DsArrayFieldDescriptor<GlobalId, DsGlobalIdArrayValue>());
            _fields.Add(DF_Type.DF_BOOL, new DsFieldDescriptor<bool, DsBoolValue>(false));
            _fields.Add(DF_Type.DF_BOOL_ARRAY, new DsArrayFieldDescriptor<bool, DsBoolArrayValue>());
            _fields.Add(DF_Type.DF_HP_OBJECTID, new DsFieldDescriptor<ObjectId, DsHpObjectIdValue>(default(ObjectId)));
            _fields.Add(DF_Type.DF_HP_OBJECTID_ARRAY, new DsArrayFieldDescriptor<ObjectId, DsHpObjectIdArrayValue>());
            _fields.Add(DF_Type.DF_REFERENCE, new DsFieldDescriptor<ReferenceId, DsReferenceIdValue>(default(ReferenceId)));
            _fields.Add(DF_Type.DF_REFERENCE_ARRAY, new DsArrayFieldDescriptor<ReferenceId, DsReferenceIdArrayValue>());
        }

        public IDsValue CreateValue(DF_Type valType)
        {
            // A DF_Type missing from the table makes the indexer throw KeyNotFoundException before
            // the guard runs.
            var fieldDescriptor = _fields[valType];
            Guard.ThrowIf.Variable.IsNull(fieldDescriptor, nameof(fieldDescriptor));
            return fieldDescriptor.CreateValueField();
        }
    }
}
