/*
 * Wraps a single Type; ITypeCollector keeps these as the values of its scoped type map.
 */
using System;

namespace Prisarix.Platform.Platform;

public interface IScopedType
{
	Type Type { get; }
}
