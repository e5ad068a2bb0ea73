/*
 * Wraps a Type for use as a lifetime scope tag and dictionary key. Equality and the hash code
 * depend only on the wrapped Type, so two instances built from the same attribute type are
 * interchangeable as keys and tags.
 */
using System;
using Guard;

namespace Prisarix.Platform.Platform
{
    /// <summary>
    /// Тип скоупа для регистрации
    /// </summary>
    public sealed class ScopedType : IScopedType, IEquatable<ScopedType>
    {
        public ScopedType(Type type)
        {
            ThrowIf.Argument.IsNull(type, nameof(type));
            Type = type;
        }

        public Type Type { get; }

        public override int GetHashCode()
        {
            return Type.GetHashCode();
        }

        public bool Equals(ScopedType other)
        {
            return other != null && other.Type == Type;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ScopedType);
        }
    }
}
