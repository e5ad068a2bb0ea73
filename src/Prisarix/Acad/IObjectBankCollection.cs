/*
 * Returns read-only id lists of a given type, for all papers or for one paper; doBankLoading
 * defaults to true.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.Acad;

public interface IObjectBankCollection
{
    IReadOnlyList<GlobalId> GetObjects(Type type, bool doBankLoading = true);
    IReadOnlyList<GlobalId> GetObjects(Type type, int paperId, bool doBankLoading = true);
}
