/*
 * Exposes the runtime type used as a database identifier.
 */
using System;

namespace Prisarix.Piping.Common.Ifaces
{
    public interface IDbIdTypeProvider
    {
        Type DbIdType { get; }
    }
}
