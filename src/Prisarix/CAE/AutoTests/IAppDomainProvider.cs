/*
 * Exposes an AppDomain and a read-only list of types.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.CAE.AutoTests
{
    public interface IAppDomainProvider
    {
        AppDomain GetAppDomain();
        IReadOnlyList<Type> GetTypes();
    }
}
