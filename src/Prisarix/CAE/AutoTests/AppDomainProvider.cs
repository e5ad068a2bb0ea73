/*
 * Hands out the current application domain itself and the types that GetTypes yields for it,
 * copied into a new list by ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Platform;
using Prisarix.Utils;

namespace Prisarix.CAE.AutoTests
{
    [Component]
    public sealed class AppDomainProvider : IAppDomainProvider
    {
        /// <summary>
        /// Always the current domain; no separate domain is created.
        /// </summary>
        public AppDomain GetAppDomain()
        {
            return AppDomain.CurrentDomain;
        }

        public IReadOnlyList<Type> GetTypes()
        {
            return AppDomain.CurrentDomain.GetTypes().ToList();
        }
    }
}
