/*
 * Decides for one type whether it passes the filter.
 */
using System;

namespace Prisarix.Platform.Platform;

public interface ITypeFilter
{
	bool Filter(Type type);
}
