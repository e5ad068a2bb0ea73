/*
 * Exposes the type-to-type delegation dictionary from PrisarixIfcDelegationTypesCollector,
 * collecting it on the first read of CwDelegationByType and returning the same dictionary
 * afterwards.
 */
using System;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.IfcTools.TypesConfiguration.Collectors;
using Prisarix.Utils;

namespace Prisarix.IfcTools.TypesConfiguration.Providers;

[Component]
internal sealed class PrisarixIfcDelegationTypesProvider : IIfcCwDelegationTypesProvider
{
	private readonly Lazy<ConstantDictionary<Type, Type>> _delegation;

	public PrisarixIfcDelegationTypesProvider(PrisarixIfcDelegationTypesCollector collector)
	{
		Guard.ThrowIf.Argument.IsNull(collector);

		// With the default Lazy mode, the factory runs at most once, even when several threads
		// make the first read at the same time.
		_delegation = new(collector.Collect);
	}

	public ConstantDictionary<Type, Type> CwDelegationByType => _delegation.Value;
}
