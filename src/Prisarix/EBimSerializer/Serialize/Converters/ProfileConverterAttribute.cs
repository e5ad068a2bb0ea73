/*
 * Marks a profile converter with its model and serializable types. SectionTraceGraphicConverter
 * uses these as dictionary keys, so two converters declaring the same type make its constructor
 * throw.
 */
using System;

namespace Prisarix.EBimSerializer.Serialize.Converters
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ProfileConverterAttribute : Attribute
    {
        public Type ModelType { get; }

        public Type SerializableType { get; }

        public ProfileConverterAttribute(Type modelType, Type serializableType)
        {
            Guard.ThrowIf.Argument.IsNull(modelType, nameof(modelType));
            Guard.ThrowIf.Argument.IsNull(serializableType, nameof(serializableType));
            ModelType = modelType;
            SerializableType = serializableType;
        }
    }
}
