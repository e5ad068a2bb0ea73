/*
 * Sets up the versioned Json.NET formatter for SerializableModel so that polymorphic members keep
 * their concrete types. It also limits which types a JSON document may name. On reading, every
 * named type goes through a binder that accepts model types, a fixed set of simple value types,
 * and arrays or generic collections built only from those.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Prisarix.EBimSerializer.Serialize.SerializableObjects;
using Prisarix.RBimExchangerCommon.Serializer;

// ReSharper disable once CheckNamespace
namespace Prisarix.EBimSerializer.Serialize.Serializers
{
    /// <summary>
    /// наследник VersionModelFormatter для класса модели профиля
    /// </summary>
    public sealed class ModelFormatter : VersionModelFormatter<SerializableModel>
    {
        /// <inheritdoc />
        public ModelFormatter()
            :base(new List<JsonConverter>())
        {
            // Auto adds a $type entry only when an object's runtime type differs from its declared
            // type, and those entries are resolved back through the binder set below.
            SerializerSettings.TypeNameHandling = TypeNameHandling.Auto;
            SerializerSettings.SerializationBinder = new ModelTypeBinder();
        }

        /// <inheritdoc />
        protected override int SessionModelVersionId => SerializableModel.SessionModelVersionId;

        /// <inheritdoc />
        protected override string SessionModelId => SerializableModel.SessionModelId;

        /// <summary>
        /// допускает только типы модели, её библиотек и обобщённых коллекций из них
        /// </summary>
        private sealed class ModelTypeBinder : DefaultSerializationBinder
        {
            private static readonly Assembly ModelAssembly = typeof(SerializableModel).Assembly;

            /// <summary>
            /// Keeps only the first namespace segment plus a dot, so a namespace starting with
            /// Prisarix gives "Prisarix.". Any type under that root is then accepted, while a root
            /// such as PrisarixOther is not.
            /// </summary>
            private static readonly string RootNamespace =
                (typeof(SerializableModel).Namespace ?? string.Empty).Split('.')[0] + ".";

            public override Type BindToType(string? assemblyName, string typeName)
            {
                var type = base.BindToType(assemblyName, typeName);
                if (!IsAllowed(type))
                {
                    throw new JsonSerializationException($"Type '{typeName}' is not allowed in a model.");
                }

                return type;
            }

            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType()!);
                }

                // A closed generic needs both an allowed definition and allowed arguments, checked
                // recursively. List<SerializableModel> passes, while a System.Collections.Generic
                // list of a type outside these rules fails on its argument.
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                {
                    var definition = type.GetGenericTypeDefinition();
                    var definitionAllowed = IsModelType(definition)
                        || definition.Namespace == "System.Collections.Generic"
                        || definition == typeof(Nullable<>);
                    return definitionAllowed && type.GetGenericArguments().All(IsAllowed);
                }

                // Non-generic leaf types are accepted only if they belong to the model or are
                // primitives, enums, string, decimal, Guid or DateTime; a DateTimeOffset, for
                // example, is rejected.
                return IsModelType(type)
                    || type.IsPrimitive
                    || type.IsEnum
                    || type == typeof(string)
                    || type == typeof(decimal)
                    || type == typeof(Guid)
                    || type == typeof(DateTime);
            }

            private static bool IsModelType(Type type)
            {
                return type.Assembly == ModelAssembly
                    || (type.Namespace != null && type.Namespace.StartsWith(RootNamespace, StringComparison.Ordinal));
            }
        }
    }
}
