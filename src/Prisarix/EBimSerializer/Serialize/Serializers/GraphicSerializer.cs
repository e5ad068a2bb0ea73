/*
 * Converts graphic objects to serializable graphic DTOs and back by dispatching on the exact
 * runtime type to converter classes found by reflection. The constructor fills two tables from
 * each converter's attribute: one is keyed by model type for Serialize, the other by serializable
 * type for Deserialize. Both methods then call the converter's ConvertFrom or ConvertTo by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.EBimSerializer.Serialize.Converters;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics;
using Prisarix.EBimSerializer.Serialize.Shapes;

// ReSharper disable once CheckNamespace
namespace Prisarix.EBimSerializer.Serialize.Serializers
{
    /// <summary>
    /// сериализатор графики
    /// </summary>
    public sealed class GraphicSerializer : IGraphicSerializer
    {
        /// <summary>
        /// конструктор
        /// </summary>
        public GraphicSerializer()
        {
            var assembly = System.Reflection.Assembly.GetAssembly(GetType());
            Guard.ThrowIf.Variable.IsNull(assembly, nameof(assembly));
            foreach (var type in assembly.GetTypes())
            {
                if (type.GetCustomAttribute<GraphicConverterAttribute>() is { } attr)
                {
                    // Activator.CreateInstance needs a parameterless constructor, and each table
                    // gets a separate instance. A type that is not an IBaseGraphicConverter is
                    // stored as null. A ModelType or SerializableType that is already registered
                    // makes Dictionary.Add throw, so construction fails.
                    _graphicConverters.Add(attr.ModelType, (Activator.CreateInstance(type) as IBaseGraphicConverter)!);
                    _dtoConverters.Add(attr.SerializableType, (Activator.CreateInstance(type) as IBaseGraphicConverter)!);
                }
            }
        }

        /// <inheritdoc />
        public ISerializableGraphic Serialize(IEBimGraphic graphic)
        {
            Guard.ThrowIf.Argument.IsNull(graphic, nameof(graphic));

            // Only the exact runtime type matches, so a subclass of a registered graphic is not
            // found and ends in ArgumentOutOfRangeException.
            if (_graphicConverters.TryGetValue(graphic.GetType(), out var converter))
            {
                Guard.ThrowIf.Variable.IsNull(converter, nameof(converter));

                // GetMethod looks the method up by name, so an overloaded ConvertFrom makes it
                // throw AmbiguousMatchException. An exception thrown inside the converter surfaces
                // wrapped in TargetInvocationException.
                var methodInfo = converter.GetType().GetMethod("ConvertFrom");
                if (methodInfo == null)
                {
                    throw new MissingMethodException();
                }

                return methodInfo.Invoke(converter, new object?[] { graphic }) as ISerializableGraphic ?? throw new Exception("serializableGraphic");
            }

            throw new ArgumentOutOfRangeException(nameof(graphic));
        }

        /// <inheritdoc />
        public IEBimGraphic Deserialize(ISerializableGraphic serializableGraphic)
        {
            Guard.ThrowIf.Argument.IsNull(serializableGraphic, nameof(serializableGraphic));

            if (_dtoConverters.TryGetValue(serializableGraphic.GetType(), out var converter))
            {
                Guard.ThrowIf.Variable.IsNull(converter, nameof(converter));

                var methodInfo = converter.GetType().GetMethod("ConvertTo");
                if (methodInfo == null)
                {
                    throw new MissingMethodException();
                }

                return methodInfo.Invoke(converter, new object[] { serializableGraphic }) as IEBimGraphic ?? throw new Exception("graphic");
            }

            throw new ArgumentOutOfRangeException(nameof(serializableGraphic));
        }

        private readonly Dictionary<Type, IBaseGraphicConverter> _graphicConverters = new();
        private readonly Dictionary<Type, IBaseGraphicConverter> _dtoConverters = new();
    }
}
