using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Utils;
using Prisarix.Extensions;

namespace Prisarix.CAE.Module;

/// <summary>
/// Кэш для хранения имен пропусков.
/// </summary>
[Component]
public sealed class TraceBreaksNamesCache: NameProviderCacheBase, ITraceBreaksNamesCache
{
    /// <param name="bankCollectionService">Банк акадовых объектов.</param>
    /// <param name="netFactory">Фабрика Acad.NET.</param>
    public TraceBreaksNamesCache(IWoBankCollection bankCollectionService, IAcadNetFactory netFactory)
        : base(bankCollectionService, netFactory)
    {
    }
}
