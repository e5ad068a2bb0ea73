/*
 * Writes an integer count into the catalog's switch key-count uint property through the base class
 * helper.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.CAE.Db.Evos.Models;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Switch;

/// <summary>
/// Класс установщика количества дополнительных устройств.
/// </summary>
public sealed class EvosSwitchKeyCountPropertySetter : EvosPropertySetter<int>
{
	/// <inheritdoc/>
	protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, int propertyValue)
	{
		Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
		// Zero is written as 0u, while a negative value such as -1 yields
		// NegativeValueWasNotFilledIn and nothing is set.
		return SetUIntPropertyValue(CommonFamilies.КаталогВыключатель.КоличествоКлавишВыключателя, evosProperties, propertyValue);
	}
}
