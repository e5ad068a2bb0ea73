// Files that import both Prisarix.Utils and Prisarix.Platform.Platform name [Component]; this alias
// picks one of the two (they register alike) so the one library has no ambiguous attribute name.
global using ComponentAttribute = Prisarix.Utils.ComponentAttribute;

using System;
using Prisarix.Platform.Platform;

namespace Prisarix.Utils;

/// <summary>
/// Marks a class for registration in the container (read by the type collector through
/// <see cref="TypeRegistrarAttribute"/>): as its implemented interfaces, a singleton unless told otherwise.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class ComponentAttribute : TypeRegistrarAttribute
{
	/// <summary>
	/// Registers the class under its interfaces.
	/// </summary>
	public ComponentAttribute()
	{
	}

	/// <summary>
	/// Registers the class, naming the service interface it is meant for.
	/// </summary>
	/// <param name="serviceType">The interface the class is resolved as.</param>
	public ComponentAttribute(Type serviceType)
	{
		ServiceType = serviceType;
	}

	/// <summary>
	/// Registers the class, as a singleton or as a new instance per resolve.
	/// </summary>
	/// <param name="Singleton">False to make a new instance on each resolve.</param>
	// ReSharper disable once InconsistentNaming
	public ComponentAttribute(bool Singleton)
	{
		Singletone = Singleton;
	}

	/// <summary>
	/// The service interface named at the class, or null when the class is registered under all its interfaces.
	/// </summary>
	public Type ServiceType { get; }
}
