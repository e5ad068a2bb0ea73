using System;

namespace Prisarix.NativeWrappersGenerator
{
    /*
     * Same with a System.Reflection.FieldInfo, but it uses another type of a field instead of the type from the original FieldInfo.
     */
    internal sealed class LightFieldInfo
    {
        /// <summary>
        /// Carries only a name and a substitute type, so generated structs can declare fields whose
        /// type differs from the source field.
        /// </summary>
        public LightFieldInfo(string name, Type type)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            Name = name;
            Type = type;
        }

        internal string Name { get; }
        internal Type Type { get; }
    }
}
