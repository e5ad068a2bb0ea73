using System;
using System.Runtime.Serialization;
using Newtonsoft.Json.Serialization;

namespace Prisarix.Utils.IO
{
    /// <summary>
    /// Resolves serialized type names for the binary formatter and for Json.NET alike. A name is first looked up
    /// as written (type and assembly); when that assembly is not loaded, for example data written by an older
    /// build whose classes lived in other assemblies, the type is looked up by its full name in this library and
    /// then in every loaded assembly.
    /// </summary>
    public sealed class PrisarixSerializationBinder : SerializationBinder, ISerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                throw new ArgumentNullException(nameof(typeName));
            }

            Type? type = null;
            if (!string.IsNullOrEmpty(assemblyName))
            {
                type = Type.GetType($"{typeName}, {assemblyName}", throwOnError: false);
            }

            type ??= typeof(PrisarixSerializationBinder).Assembly.GetType(typeName, throwOnError: false);
            if (type != null)
            {
                return type;
            }

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName, throwOnError: false);
                if (type != null)
                {
                    return type;
                }
            }

            throw new SerializationException($"Type '{typeName}' from assembly '{assemblyName}' could not be found.");
        }

        public override void BindToName(Type serializedType, out string? assemblyName, out string? typeName)
        {
            if (serializedType == null)
            {
                throw new ArgumentNullException(nameof(serializedType));
            }

            assemblyName = serializedType.Assembly.FullName;
            typeName = serializedType.FullName;
        }
    }
}
