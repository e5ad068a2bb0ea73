/*
 * Selects product-instance types for Evos export; on the base strategy's inherited-attribute
 * branch, a type must also declare UgoTypeAttribute itself, because inherit is false here.
 */
using System.Reflection;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.CAE.Db.Evos;

[Component]
internal sealed class EvosProductInstanceTypeSelectionStrategy
	: EvosTypeSelectionStrategyBase<EvosProductInstanceAttribute>
{
	protected override bool HasAdditionalRequirements(System.Type type)
	{
		var ugoTypeAttribute = type
			.GetCustomAttribute<UgoTypeAttribute>(false);

		return ugoTypeAttribute != null;
	}
}
