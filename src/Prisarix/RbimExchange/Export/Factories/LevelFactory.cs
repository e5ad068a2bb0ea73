/*
 * Maps each level to a Level holding its unique id, name and elevation in millimetres. The message
 * queue is flushed before the loop and again at every hundredth level, and an empty or null input
 * collection is rejected by the guard.
 */
namespace Prisarix.RbimExchange.Export.Factories
{
    using System.Collections.Generic;
    using RBim.RPlatform.Types.Mechanical;
    using Data;
    using Extensions;
    using Guard;
    using Interfaces;

    public sealed class LevelFactory : ILevelFactory
    {
        public IReadOnlyCollection<Level> Create(IReadOnlyCollection<IRevitLevel> revitLevels, System.Action flushMessageQueue, System.Threading.CancellationToken token)
        {
            ThrowIf.Argument.IsNullOrEmpty(revitLevels, nameof(revitLevels));
            ThrowIf.Argument.IsNull(flushMessageQueue, nameof(flushMessageQueue));

            var levels = new List<Level>();
            flushMessageQueue();
            var count = 0;
            foreach (var revitLevel in revitLevels)
            {
                count++;
                // Cancellation stops the loop and returns the levels built so far.
                // GraphicsInfoFactory, by contrast, discards its partial result.
                if (token.IsCancellationRequested)
                {
                    break;
                }

                if (count % 100 == 0)
                {
                    flushMessageQueue();
                }

                levels.Add(new Level(revitLevel.UniqueId, revitLevel.Name, revitLevel.Elevation.GetValueInMm().Value));
            }

            return levels;
        }
    }
}
