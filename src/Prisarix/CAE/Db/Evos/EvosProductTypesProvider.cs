/*
 * Builds the two lists of types that the Evos export works with. One list holds every type from
 * PrisarixTypesProvider.GetTypes that the product strategy accepts, and the other holds every type
 * that the product-instance strategy accepts. Both strategies arrive through the constructor and
 * are null-checked before any scan runs. The lists are computed once in the constructor and stay
 * as they are afterwards.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Utils;
using System.Linq;

namespace Prisarix.CAE.Db.Evos;

[Component(AutoActivate = true)]
internal sealed class EvosProductTypesProvider
	: IEvosProductTypesProvider
{
	public EvosProductTypesProvider(
		EvosProductTypeSelectionStrategy productStrategy,
		EvosProductInstanceTypeSelectionStrategy productInstanceStrategy)
	{
		Guard.ThrowIf.Argument.IsNull(productStrategy, nameof(productStrategy));
		Guard.ThrowIf.Argument.IsNull(productInstanceStrategy, nameof(productInstanceStrategy));

		ProductTypes = BuildTypesByStrategy(productStrategy);
		ProductInstanceTypes = BuildTypesByStrategy(productInstanceStrategy);
	}

	public ConstantList<System.Type> ProductTypes { get; }

	public ConstantList<System.Type> ProductInstanceTypes { get; }

	/// <summary>
	/// The same type can pass both strategies, and then it appears in both lists.
	/// </summary>
	private static ConstantList<System.Type> BuildTypesByStrategy(IEvosTypeSelectionStrategy strategy)
	{
		return PrisarixTypesProvider.GetTypes()
			.Where(strategy.IsMatch)
			.ToConstantList();
	}
}
