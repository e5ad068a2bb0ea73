/*
 * Declares a name-provider cache component for heating input and output names, and a class
 * attribute that marks types for this cache. It also declares a collector that ties the cache to
 * that attribute. All behaviour comes from the base classes, which receive the injected services
 * as they are.
 */
using System;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.CAE.Module;

[Prisarix.Utils.Component]
public sealed class HeatingInputOutputNamesCache : NameProviderCacheBase, IHeatingInputOutputNamesCache
{

	public HeatingInputOutputNamesCache(IWoBankCollection? bankCollectionService, Prisarix.Acad.Net.IAcadNetFactory? netFactory) : base(bankCollectionService, netFactory)
	{
	}
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class HeatingInputOutputNamesCacheAttribute : ValueCacheTypeAttributeBase
{
	public HeatingInputOutputNamesCacheAttribute() { }
}

[Prisarix.Utils.Component]
public sealed class HeatingInputOutputNamesCacheCollector : ValueCacheTypeCollectorBase<IHeatingInputOutputNamesCache, HeatingInputOutputNamesCacheAttribute>,
	IHeatingInputOutputNamesCacheCollector
{
	public HeatingInputOutputNamesCacheCollector(IHeatingInputOutputNamesCache? cache) : base(cache)
	{
	}
}
