/*
 * Returns a read-only list of integer type values.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Module;

public interface IUgoTypesProvider
{
	IReadOnlyList<int> GetTypeList();
}
