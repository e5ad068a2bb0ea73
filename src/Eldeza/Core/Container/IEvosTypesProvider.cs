using System;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Core.Container;

/// <summary>
/// The types scanned from the application's assemblies, and instances of them built from the scope.
/// </summary>
public interface IEvosTypesProvider
{
    /// <summary> Every type scanned. </summary>
    ConstantList<Type> Types { get; }

    /// <summary> Builds an instance of each type that carries <typeparamref name="TAttribute"/> and is a <typeparamref name="T"/>. </summary>
    IEnumerable<T> GetInstances<T, TAttribute>()
        where T : class
        where TAttribute : Attribute;

    TypeEnumeration EnumerateTypes();

    TypeEnumeration TypesWithAttribute<TAttribute>()
        where TAttribute : Attribute;

    TypeEnumeration TypesWithBase<TBase>();

    TypeEnumeration TypesWithBase(Type baseType);
}
