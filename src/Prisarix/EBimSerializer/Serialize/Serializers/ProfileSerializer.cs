/*
 * Converts profile objects to serializable profile DTOs and back through converter classes
 * discovered by reflection in this class's assembly. The constructor registers each type carrying
 * ProfileConverterAttribute in two tables, one keyed by model type and one by serializable type,
 * each with its own converter instance. Serialize and Deserialize pick the converter by the
 * argument's exact runtime type and invoke its ConvertFrom or ConvertTo method by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.EBimSerializer.Serialize.Converters;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableProfiles;

// ReSharper disable once CheckNamespace
namespace Prisarix.EBimSerializer.Serialize.Serializers
{
    /// <summary>
    /// сериализатор профилей
    /// </summary>
    public sealed class ProfileSerializer : IProfileSerializer
    {
        /// <summary>
        /// конструктор
        /// </summary>
        public ProfileSerializer()
        {
            var assembly = System.Reflection.Assembly.GetAssembly(GetType());
            foreach (var type in assembly!.GetTypes())
            {
                if (type.GetCustomAttribute<ProfileConverterAttribute>() is { } attr)
                {
                    // A second converter for an already registered type makes Dictionary.Add throw
                    // ArgumentException, so construction fails on duplicate attributes.
                    _profileConverters.Add(attr.ModelType, (Activator.CreateInstance(type) as IBaseProfileConverter)!);
                    _dtoConverters.Add(attr.SerializableType, (Activator.CreateInstance(type) as IBaseProfileConverter)!);
                }
            }
        }

        /// <inheritdoc />
        public ISerializableProfile Serialize(IEBimProfile profile)
        {
            // Only an exact type match is found; derived and unregistered profile types end in
            // ArgumentOutOfRangeException.
            if (_profileConverters.TryGetValue(profile.GetType(), out var converter))
            {
                Guard.ThrowIf.Variable.IsNull(converter, nameof(converter));

                var methodInfo = converter.GetType().GetMethod("ConvertFrom");
                if (methodInfo == null)
                {
                    throw new MissingMethodException();
                }

                return methodInfo.Invoke(converter, new object?[] { profile }) as ISerializableProfile ?? throw new Exception("serializableProfile");
            }

            throw new ArgumentOutOfRangeException(nameof(profile));
        }

        /// <inheritdoc />
        public IEBimProfile Deserialize(ISerializableProfile serializableProfile)
        {
            Guard.ThrowIf.Argument.IsNull(serializableProfile, nameof(serializableProfile));

            if (_dtoConverters.TryGetValue(serializableProfile.GetType(), out var converter))
            {
                Guard.ThrowIf.Variable.IsNull(converter, nameof(converter));

                var methodInfo = converter.GetType().GetMethod("ConvertTo");
                if (methodInfo == null)
                {
                    throw new MissingMethodException();
                }

                // A null result from ConvertTo, or a result that is not an IEBimProfile, becomes a
                // plain Exception instead of a null return.
                return methodInfo.Invoke(converter, new object[] { serializableProfile }) as IEBimProfile ?? throw new Exception("graphic");
            }
            
            throw new ArgumentOutOfRangeException(nameof(serializableProfile));
        }

        private readonly Dictionary<Type, IBaseProfileConverter> _profileConverters = new();
        private readonly Dictionary<Type, IBaseProfileConverter> _dtoConverters = new();
    }
}
