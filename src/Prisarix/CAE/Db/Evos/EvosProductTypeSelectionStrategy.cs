/*
 * Selects product types for Evos export; on the base strategy's inherited-attribute branch, a type
 * must also declare DataTypeAttribute itself, because inherit is false here.
 */
using System.Reflection;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.Data;
using Prisarix.Utils;

namespace Prisarix.CAE.Db.Evos;

[Component]
internal sealed class EvosProductTypeSelectionStrategy
	: EvosTypeSelectionStrategyBase<EvosProductAttribute>
{
	protected override bool HasAdditionalRequirements(System.Type type)
	{
		var dataTypeAttribute = type.GetCustomAttribute<DataTypeAttribute>(false);
		return dataTypeAttribute != null;
	}
}
