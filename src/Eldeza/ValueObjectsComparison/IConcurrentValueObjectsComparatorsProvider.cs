using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ValueObjectsComparison;

/// <summary>
/// The comparators of the value-object types, safe to use from several threads.
/// </summary>
public interface IConcurrentValueObjectsComparatorsProvider
{
    /// <summary> Gets the comparator of <paramref name="valueType"/>; false when it has none. </summary>
    bool TryGetComparator(Type valueType, [NotNullWhen(true)] out IValueObjectsComparator? comparator);
}
