/*
 * Contract for converting spatial elements into exported SpatialElement records, with periodic
 * queue flushing and cancellation.
 */
namespace Prisarix.RbimExchange.Export.Factories.Interfaces
{
    using System;
    using System.Collections.Generic;
    using RBim.RPlatform.Types.Common;
    using Data;
    using Threading = System.Threading;

    public interface ISpatialElementFactory
    {
        IReadOnlyList<SpatialElement> Create(IReadOnlyCollection<ISpatialElement> revitSpatialElements, Action flushMessageQueue, Threading.CancellationToken token);
    }
}
