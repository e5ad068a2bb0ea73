/*
 * Pair of name and value strings with an IsInstanceProperty flag, compared by value on all three
 * fields. The type offers no checksum.
 */
using System;
using Prisarix.Common.Guard;

namespace Prisarix.EBimSerializer.Serialize
{
    public sealed class PropertyInfo : IEquatable<PropertyInfo>
    {
        public PropertyInfo(string name, bool isInstanceProperty, string value)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            Name = name;
            IsInstanceProperty = isInstanceProperty;
            Value = value;
        }

        public string Name { get; }

        public bool IsInstanceProperty { get; }

        public string Value { get; }

        public bool Equals(PropertyInfo other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // string.Equals is ordinal and case-sensitive here, so "Width" and "width" count as
            // different properties.
            return string.Equals(Name, other.Name)
                && IsInstanceProperty == other.IsInstanceProperty
                && string.Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is PropertyInfo propertyInfo 
                && Equals(propertyInfo);
        }

        public override int GetHashCode()
        {
            // Overflow from the 397 multiplications wraps inside unchecked. String hashes can
            // differ between runs on runtimes that randomize them, so this value is only
            // meaningful in memory.
            unchecked
            {
                var hashCode = Name != null ? Name.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ IsInstanceProperty.GetHashCode();
                hashCode = (hashCode * 397) ^ (Value != null ? Value.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
