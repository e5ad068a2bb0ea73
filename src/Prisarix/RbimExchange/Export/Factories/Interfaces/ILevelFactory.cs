/*
 * Contract for converting levels into exported Level records, flushing the message queue
 * periodically and stopping on cancellation.
 */
namespace Prisarix.RbimExchange.Export.Factories.Interfaces
{
    using System.Collections.Generic;
    using RBim.RPlatform.Types.Mechanical;
    using Data;
    using Threading = System.Threading;

    public interface ILevelFactory
    {
        IReadOnlyCollection<Level> Create(
            IReadOnlyCollection<IRevitLevel> revitLevels,
            System.Action flushMessageQueue,
            Threading.CancellationToken token);
    }
}
