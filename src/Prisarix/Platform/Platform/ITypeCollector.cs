using System;
using System.Collections.Generic;

namespace Prisarix.Platform.Platform;

/// <summary>
/// Коллекция типов с информацией о их регистрации в контейнере Autofac
/// </summary>
public interface ITypeCollector
{
	/// <summary>
	/// Keyed by Type, so each type has at most one IScopedType entry.
	/// </summary>
	public IReadOnlyDictionary<Type, IScopedType> ScopedTypes
	{
		get;
	}
	public IReadOnlyList<IRegistration> TypesForRegistrations
	{
		get;
	}
}
