using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Core.Container;

/// <summary>
/// A sequence of types that can be narrowed by attribute and by base type.
/// </summary>
public sealed class TypeEnumeration : IEnumerable<Type>
{
    private readonly IEnumerable<Type> _types;

    public TypeEnumeration(IEnumerable<Type> types)
    {
        _types = types ?? throw new ArgumentNullException(nameof(types));
    }

    /// <summary> The types that carry <typeparamref name="TAttribute"/> (inherited attributes count). </summary>
    public TypeEnumeration WithAttribute<TAttribute>()
        where TAttribute : Attribute
    {
        return new TypeEnumeration(_types.Where(t => t.IsDefined(typeof(TAttribute), inherit: true)));
    }

    /// <summary> The types whose values can be assigned to <typeparamref name="TBase"/>. </summary>
    public TypeEnumeration WhereAssignableTo<TBase>()
    {
        return WhereAssignableTo(typeof(TBase));
    }

    /// <summary> The types whose values can be assigned to <paramref name="baseType"/>. </summary>
    public TypeEnumeration WhereAssignableTo(Type baseType)
    {
        if (baseType == null) throw new ArgumentNullException(nameof(baseType));

        return new TypeEnumeration(_types.Where(baseType.IsAssignableFrom));
    }

    public IEnumerator<Type> GetEnumerator() => _types.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
