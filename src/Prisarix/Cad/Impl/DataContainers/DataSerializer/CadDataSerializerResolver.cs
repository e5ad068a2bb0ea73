/*
 * Maps each data type to the single serializer registered for it; the map is built once from the
 * injected list and then queried by exact type.
 */
using System;
using System.Collections.Generic;
using Prisarix.Cad.CadDataSerialization;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl.DataContainers.DataSerializer;

[ComponentAttribute]
public sealed class CadDataSerializerResolver : ICadDataSerializerResolver
{
    #region Fields

    private readonly Dictionary<Type, IDataSerializer> _serializers = new();

    #endregion

    #region Constructors

    public CadDataSerializerResolver(IReadOnlyList<IDataSerializer> dataSerializers)
    {
        Guard.ThrowIf.Argument.IsNull(dataSerializers, nameof(dataSerializers));
        // A second serializer for a type already seen aborts construction, and the message names
        // both the new serializer and the one registered first. An empty list gives a resolver
        // whose every lookup throws.
        foreach (var serializer in dataSerializers)
        {
            if (_serializers.ContainsKey(serializer.DataType))
            {
                throw new Exception("Try to register one more serializer for data type 1: "
                    + serializer.GetType().Name
                    + " 2: "
                    + _serializers[serializer.DataType]?.GetType().Name);
            }
            _serializers.Add(serializer.DataType, serializer);
        }
    }

    #endregion

    #region Implementation of ICadDataSerializerResolver

    public IDataSerializer GetDataSerializer(Type dataType)
    {
        // Lookup matches the Type key exactly, so a serializer for a base class is not found for a
        // derived type.
        if (!_serializers.TryGetValue(dataType, out var serializer))
        {
            throw new Exception("Can't find data serializer for type: " + dataType.Name);
        }
        Guard.ThrowIf.Variable.IsNull(serializer, nameof(serializer));
        return serializer;
    }

    #endregion
}
