/*
 * Holds values of T that are filled by Add, emptied by Clear and read through Cache.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Module;

public interface ISortedCache<T>
{
	void Clear();

	void Add(T value);

	IEnumerable<T> Cache { get; }
}
