/*
 * A registrar attribute placed on a strategy class to name the object type it handles.
 * DbSyncStrategyManager uses StrategyType as its lookup key.
 */
using System;
using Prisarix.Platform.Platform;

namespace Prisarix.Platform.DbSyncronization
{
    public sealed class DbSyncStrategyAttribute : TypeRegistrarAttribute
    {
        public DbSyncStrategyAttribute(Type type)
        {
            StrategyType = type;
        }

        public Type StrategyType { get; }
    }
}
