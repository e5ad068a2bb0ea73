/*
 * Contract for turning elements and levels of a document into GraphicsInfo. It flushes the message
 * queue as it goes and honours cancellation. On false, the output is null.
 */
namespace Prisarix.RbimExchange.Export.Factories.Interfaces
{
    using System.Collections.Generic;
    using RBim.RPlatform.General;
    using RBim.RPlatform.Types.Mechanical;
    using Data;
    using Threading = System.Threading;

    public interface IGraphicsInfoFactory
    {
        bool TryCreate(
            IReadOnlyCollection<IRevitElement> revitElements,
            IReadOnlyList<IRevitLevel> revitLevels,
            IRevitDocument document,
            System.Action flushMessageQueue,
            Threading.CancellationToken token,
            out GraphicsInfo graphicsInfo);
    }
}
