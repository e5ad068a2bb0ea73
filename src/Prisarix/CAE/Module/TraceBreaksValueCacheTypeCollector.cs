using Prisarix.Utils;

namespace Prisarix.CAE.Module
{
    /// <summary>
    /// Компонент для формирования кэша имен пропусков.
    /// </summary>
    [Component]
    public sealed class TraceBreaksValueCacheTypeCollector : ValueCacheTypeCollectorBase<ITraceBreaksNamesCache,
            TraceBreaksNamesCacheAttribute>,
        ITraceBreaksNamesCacheCollector
    {
        /// <inheritdoc />
        public TraceBreaksValueCacheTypeCollector(ITraceBreaksNamesCache cache)
            : base(cache)
        {
        }
    }
}
