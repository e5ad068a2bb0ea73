/*
 * Declares the vertical structure names cache, its marker attribute and the collector that ties
 * them together. The cache adds nothing to NameProviderCacheBase beyond its interface, and the
 * collector is built around the cache it receives.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Utils;

#nullable disable
namespace Prisarix.CAE.Module.Caches;

[Component]
public sealed class VerticalStructureNamesCache : NameProviderCacheBase, IVerticalStructureNamesCache
{
    /// <summary>
    /// Both services go straight to the base class.
    /// </summary>
    public VerticalStructureNamesCache(IWoBankCollection bankCollectionService, IAcadNetFactory netFactory) : base(bankCollectionService, netFactory) { }
}

/// <summary>
/// The attribute can only be placed on classes.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class VerticalStructureNamesCacheAttribute : ValueCacheTypeAttributeBase;

/// <summary>
/// Gathers the cache types marked with VerticalStructureNamesCacheAttribute for the vertical
/// structure names cache.
/// </summary>
[Component]
public sealed class VerticalStructureValueCacheTypeCollector : ValueCacheTypeCollectorBase<IVerticalStructureNamesCache, VerticalStructureNamesCacheAttribute>, IVerticalStructureNamesCacheCollector
{
    public VerticalStructureValueCacheTypeCollector(IVerticalStructureNamesCache cache) : base(cache) { }
}
