/*
 * Marks a class as a graphic converter and records the model graphic type and the serializable
 * type it maps between. The constructor rejects a null for either type.
 */
using System;

namespace Prisarix.EBimSerializer.Serialize.Converters
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class GraphicConverterAttribute : Attribute
    {
        public Type ModelType { get; }

        public Type SerializableType { get; }

        public GraphicConverterAttribute(Type modelType, Type serializableType)
        {
            Guard.ThrowIf.Argument.IsNull(modelType, nameof(modelType));
            Guard.ThrowIf.Argument.IsNull(serializableType, nameof(serializableType));
            ModelType = modelType;
            SerializableType = serializableType;
        }
    }
}
